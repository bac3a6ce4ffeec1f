/*
 * Lazily created singleton component that wraps the TalkingData analytics plugin. Init records a
 * service number, turns on exception reporting and starts a session whose app ID and channel
 * depend on that number, and OnDestroy stops the session. Event sends one key/value pair as an
 * event's parameters. GetDeviceID returns the device's unique identifier, with the service number
 * appended for some services. Init and GetDeviceID share serviceNum, which stays -1 until one of
 * them sets it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TalkingData : MonoBehaviour
{

    private static TalkingData instance;

    public string deviceId = "";
    private int serviceNum = -1;
    /// <summary>
    /// Finds an existing TalkingData in the scene, or else creates a new GameObject carrying one,
    /// and caches the reference for later calls.
    /// </summary>
    public static TalkingData Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(TalkingData)) as TalkingData;
                if (!instance)
                {
                    GameObject obj = new GameObject("TalkingData");
                    instance = obj.AddComponent(typeof(TalkingData)) as TalkingData;
                }
            }
            return instance;
        }
    }
    public void Init(int num)
    {
        this.serviceNum = num;
        Debug.Log("start...!!!!!!!!!!");
        TalkingDataPlugin.SetExceptionReportEnabled(true);
        // Numbers 6, 7, above 8 and negatives start no session, and 0 and 4 share one app ID with
        // different channels.
        if (num == 0)
        {
            TalkingDataPlugin.SessionStarted("TALKINGDATA_APP_ID_1", "2048ball");
        }
        else if (num == 1)
        {
            TalkingDataPlugin.SessionStarted("TALKINGDATA_APP_ID_2", "2048balldy");
        }
        else if (num == 2)
        {
            TalkingDataPlugin.SessionStarted("TALKINGDATA_APP_ID_3", "2048ballad");
        }
        else if (num == 3)
        {
            TalkingDataPlugin.SessionStarted("TALKINGDATA_APP_ID_4", "2048balltt");
        }
        else if (num == 4)
        {
            TalkingDataPlugin.SessionStarted("TALKINGDATA_APP_ID_1", "partnerchannelqq");
        }
        else if (num == 5)
        {
            TalkingDataPlugin.SessionStarted("TALKINGDATA_APP_ID_5", "qiuqiu2018danchujia");
        }
        else if (num == 8) {
            TalkingDataPlugin.SessionStarted("TALKINGDATA_APP_ID_6", "hlxxq");
        }
    }
    /// <summary>
    /// The id is passed in both of the first two arguments.
    /// </summary>
    public void Event(string id, string attributeId, string attributeName)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(attributeId, attributeName);
        TalkingDataPlugin.TrackEventWithParameters(id, id, dic);
    }
    void Start()
    {

    }
    void OnDestroy()
    {
        TalkingDataPlugin.SessionStoped();
        Debug.Log("onDestroy");
    }
    void Awake()
    {
        Debug.Log("Awake");
    }
    void OnEnable()
    {
        Debug.Log("OnEnable");
    }
    void OnDisable()
    {
        Debug.Log("OnDisable");
    }
    public string GetDeviceID()
    {
        string id = SystemInfo.deviceUniqueIdentifier;

        // The metadata is read only before Init or an earlier call has set serviceNum. int.Parse
        // throws on non-numeric metadata.
        if(serviceNum == -1) {
            string num = AppLogSDK.Instance.getMetaData("ball2k.sdk-type");
            if (!string.IsNullOrEmpty(num))
            {
                serviceNum = int.Parse(num);
            }
        }
        // Example: with service 7 and identifier abc, the result is abc_7, while other services
        // get the bare identifier.
        if (serviceNum == 7 || serviceNum == 8) {
            id = id + "_" + serviceNum;
        }
        return id;
    }

}
