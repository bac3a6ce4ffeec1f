/*
 * Sends analytics and ad-event logs to two remote HTTP endpoints as GET requests with query
 * strings, from a singleton component that is found in the scene or created on first use. Init
 * sends the activation log. Ad show and click events build a parameter dictionary, sign it with a
 * hash over the sorted key=value pairs wrapped by the site ID and secret key, then add the sign.
 * Activation and login logs use a second signing scheme built only from the secret key, site and
 * time. Every request goes through SendRequest, which runs it as a coroutine on this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Play800SDK : MonoBehaviour
{
    /// <summary>
    /// Base URL for the activation and login logs; the endpoint name is appended by each sender.
    /// </summary>
    private const string domain = "http://data.play800.cn/sdklog/";
    /// <summary>
    /// Base URL for the ad show and click logs.
    /// </summary>
    private const string rewardDomain = "http://data.reward-log.example/log/";
    /// <summary>
    /// Sent as the "site" parameter and also used as the prefix of both signing strings.
    /// </summary>
    private const string site = "YOUR_SITE_ID";
    /// <summary>
    /// Only ever mixed into the hashed signing strings; it is never sent as a parameter.
    /// </summary>
    private const string secret_key = "YOUR_SECRET_KEY";
    private const string aid_flag = "1";
    private const string game_id = "YOUR_GAME_ID";

    /// <summary>
    /// Codes sent as link_type; getLinkCode maps each one to the matching ad unit ID below.
    /// </summary>
    public static string AD_TYPE_NATIVE = "1";
    public static string AD_TYPE_REWARD = "2";
    public static string AD_TYPE_SPLASH = "4";
    public static string AD_TYPE_INTERSTITIAL = "5";
    public static string AD_TYPE_BANNER = "6";

    /// <summary>
    /// Ad unit IDs returned by getLinkCode and sent as link_code.
    /// </summary>
    private string CSJ_AD_BANNER_ID = "YOUR_CSJ_BANNER_ID";
    private string CSJ_AD_NATIVE_ID = "YOUR_CSJ_NATIVE_ID";
    private string CSJ_AD_SPLASH_ID = "YOUR_CSJ_SPLASH_ID";
    private string CSJ_AD_INTERSTITIAL_ID = "YOUR_CSJ_INTERSTITIAL_ID";
    private string CSJ_AD_REWARD_ID = "YOUR_CSJ_REWARD_ID";

    private static Play800SDK instance = null;

    /// <summary>
    /// Resolves lazily and caches in the static field: an existing component in the scene is reused
    /// first, and only if none exists is a new GameObject named "Play800SDK" created to hold one.
    /// </summary>
    public static Play800SDK Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(Play800SDK)) as Play800SDK;
                if (instance == null)
                {
                    instance = new GameObject("Play800SDK").AddComponent(typeof(Play800SDK)) as Play800SDK;
                }
            }
            return instance;
        }
    }

    public void Init()
    {
        SendActivateLog();
    }

    /// <summary>
    /// Reaches the Android application context through UnityPlayer's currentActivity. The class and
    /// activity wrappers are disposed here, so the caller owns the returned context and must
    /// dispose it, as GetImei does with its using block.
    /// </summary>
    public static AndroidJavaObject getApplicationContext()
    {
        using(AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
            using(AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity")){
                return jo.Call<AndroidJavaObject>("getApplicationContext");
            }
        }
    }

    /// <summary>
    /// Reads the device ID from the telephony service. Any exception in these Java calls is logged
    /// and the TalkingData device ID is returned instead; a null from getDeviceId is returned as is
    /// and is later sent as an empty value.
    /// </summary>
    public string GetImei()
    {
        try
        {
            using (AndroidJavaObject context = getApplicationContext())
            using (AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context"))
            {
                string TELEPHONY_SERVICE = contextClass.GetStatic<string>("TELEPHONY_SERVICE");
                using (AndroidJavaObject telephony = context.Call<AndroidJavaObject>("getSystemService", TELEPHONY_SERVICE))
                {
                    string imei = telephony.Call<string>("getDeviceId");
                    Debug.Log(imei);
                    return imei;
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
        
        return TalkingData.Instance.GetDeviceID();
    }

    public string getAID()
    {
        // When the meta-data value is not empty its first character is dropped, so "a123" gives
        // "123"; an empty value gives the placeholder below.
        string aid = AppLogSDK.Instance.getMetaData("play800_aid");
        if (aid != "")
        {
            Debug.Log("aid:" + aid + "%%" + aid.Substring(1));
            return aid.Substring(1);
        }
        return "YOUR_AID";
    }

    /// <summary>
    /// Builds the ad-log sign: keys are sorted with the default string comparer and joined as
    /// "key=value&amp;", the trailing '&amp;' is cut, and the result is wrapped as site + pairs +
    /// secret_key before the MD5 hash. For {b:"2", a:"1"} the hashed text is site + "a=1&amp;b=2" +
    /// secret_key. Values are hashed unescaped, while the request escapes them.
    /// </summary>
    private string getSign(Dictionary<string, string> parameters)
    {
        List<string> keyArray = new List<string>();
        keyArray.AddRange(parameters.Keys);
        keyArray.Sort();
        string tmp = "";
        for (int i = 0; i < keyArray.Count; i++)
        {
            string key = keyArray[i];
            tmp = tmp + key + "=" + parameters[key] + "&";
        }

        tmp = tmp.Substring(0, tmp.Length - 1);
        tmp = site + tmp + secret_key;
        return GameUtils.MD5Encrypt(tmp);
    }

    /// <summary>
    /// Calling Equals on the constant means a null linkType matches nothing and yields "" instead
    /// of throwing; any unknown type also yields "".
    /// </summary>
    private string getLinkCode(string linkType)
    {
        if (AD_TYPE_BANNER.Equals(linkType))
        {
            return CSJ_AD_BANNER_ID;
        }
        if (AD_TYPE_NATIVE.Equals(linkType))
        {
            return CSJ_AD_NATIVE_ID;
        }
        if (AD_TYPE_INTERSTITIAL.Equals(linkType))
        {
            return CSJ_AD_INTERSTITIAL_ID;
        }
        if (AD_TYPE_REWARD.Equals(linkType))
        {
            return CSJ_AD_REWARD_ID;
        }
        if (AD_TYPE_SPLASH.Equals(linkType))
        {
            return CSJ_AD_SPLASH_ID;
        }
        return "";
    }

    //广告信息数据统计发送
    public void SendAdShow(string linkType)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["aid"] = getAID();
        parameters["sid"] = "1";
        parameters["uid"] = TalkingData.Instance.GetDeviceID();
        parameters["device"] = GetImei();
        parameters["device_type"] = "android";
        parameters["ip"] = "127.0.0.1";
        parameters["link_type"] = linkType;
        // Milliseconds integer-divided by 1000 give whole seconds, e.g. 12345678 ms becomes
        // "12345".
        parameters["time"] = "" + GameUtils.CurrentTimeMillis() / 1000;
        parameters["site"] = site;
        parameters["channel"] = "csj";
        parameters["link_code"] = getLinkCode(linkType);//广告代码
        // The sign must be computed before "sign" is added, so it covers every other key but not
        // itself.
        string sign = getSign(parameters);
        parameters["sign"] = sign;
        SendRequest(rewardDomain + "advShow", parameters);
    }

    /// <summary>
    /// Same parameters and signing as SendAdShow, sent to the advClick endpoint; since the sign
    /// covers every key, the two key sets must change together.
    /// </summary>
    public void SendAdClick(string linkType)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["aid"] = getAID();
        parameters["sid"] = "1";
        parameters["uid"] = TalkingData.Instance.GetDeviceID();
        parameters["device"] = GetImei();
        parameters["device_type"] = "android";
        parameters["ip"] = "127.0.0.1";
        parameters["link_type"] = linkType;
        parameters["time"] = "" + GameUtils.CurrentTimeMillis() / 1000;
        parameters["site"] = site;
        parameters["channel"] = "csj";
        parameters["link_code"] = getLinkCode(linkType);
        string sign = getSign(parameters);
        parameters["sign"] = sign;
        SendRequest(rewardDomain + "advClick", parameters);
    }

    public void SendActivateLog()
    {
        long time = GameUtils.CurrentTimeMillis() / 1000;
        // Unlike getSign, this hash covers no request parameters except through site and time;
        // time is appended twice, so time 12345 ends the string with "1234512345".
        string sign = GameUtils.MD5Encrypt(secret_key + "WX" + site + "WX" + time + "" + time);
        SendRequest(domain + "activate_log", new Dictionary<string, string>
        {
            {"site", site},
            {"aid", getAID()},
            {"time", "" + time},
            {"sign", sign},
            {"device", GetImei()},
            {"ip", "127.0.0.1"},
            {"modeltype", "android"}
        });
    }

    /// <summary>
    /// Uses the activation-log signing scheme; the role fields are sent empty and level as "0".
    /// </summary>
    public void SendLoginLog()
    {
        long time = GameUtils.CurrentTimeMillis() / 1000;
        string sign = GameUtils.MD5Encrypt(secret_key + "WX" + site + "WX" + time + "" + time);
        SendRequest(domain + "login_log", new Dictionary<string, string>
        {
            {"site", site},
            {"aid", getAID()}, 
            {"time", "" + time},
            {"sign", sign},
            {"device", GetImei()},
            {"ip", "127.0.0.1"},
            {"uid", TalkingData.Instance.GetDeviceID()},
            {"gid", game_id},
            {"sid", "1"},
            {"roleid", ""},
            {"rolename", ""},
            {"level", "0"},
            {"device_model", SystemInfo.deviceModel},
            {"device_resolution", Screen.width + "*" + Screen.height},
            {"device_net", Application.internetReachability.ToString()},
            {"modeltype", "android"},
        });
    }

    /// <summary>
    /// Fire and forget: the caller gets nothing back and the request completes over later frames.
    /// </summary>
    private void SendRequest(string url, Dictionary<string, string> parameters)
    {
        StartCoroutine(SendWebRequest(url, parameters));
    }

    /// <summary>
    /// Appends every pair as a query string in the dictionary's enumeration order, escaping values
    /// with Uri.EscapeDataString and treating null as "", but leaving keys unescaped. The trailing
    /// '&amp;' is removed, the response text is logged whatever its status, and the request is
    /// disposed afterwards.
    /// </summary>
    private IEnumerator SendWebRequest(string url, Dictionary<string, string> parameters)
    {
        if (parameters != null && parameters.Count > 0)
        {
            url += "?";
            foreach (KeyValuePair<string, string> kvp in parameters)
            {
                url += kvp.Key + "=" + Uri.EscapeDataString(kvp.Value ?? "") + "&";
            }

            url = url.Substring(0, url.Length - 1);
        }

        Debug.Log("send play800 request:" + url);
        var www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();
        Debug.Log("response:" + www.downloadHandler.text);
        www.Dispose();
    }
}
