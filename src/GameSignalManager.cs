/*
 * A lazily created shared instance, which is itself a Signal, that holds interstitial ad settings
 * per platform and several signal channels. getInstance creates the object on its first call and
 * returns that same object afterwards. The public static field can also be assigned directly. The
 * ad fields hold platform flags, current counters, limits and placement ID strings. The five
 * readonly signals carry strings, MessageData or UICommandData between whatever code subscribes
 * and dispatches on them.
 */
using strange.extensions.signal.impl;
using System;
using UnityEngine;
public class GameSignalManager : Signal<GameSignalManager>
{
    public static GameSignalManager instance = null;
    public bool isIosShowBox;
    public bool isCanShow_Level_InsertAd_ios;
    public bool isCanShow_box_InsertAd_ios;
    public bool isCanShow_Level_InsertAd_android;
    public bool isCanShow_box_InsertAd_android;
    public int Level_Insert_Controller_Times_Cur;
    public int Box_GiveUp_Controller_Times_Cur;
    /// <summary>
    /// There is no locking around the null check.
    /// </summary>
    public static GameSignalManager getInstance()
    {
        if (instance == null)
        {
            instance = new GameSignalManager();
        }

        return instance;
    }
    public string InsertAd_id_level_ios = "21405";
    public string InsertAd_id_box_ios = "21406";
    public string InsertAd_id_level_android = "11405";
    public string InsertAd_id_box_android = "11406";
    /// <summary>
    /// Both controller limits start at 99999, and each is paired with an ID string.
    /// </summary>
    public int Level_Insert_Controller_Times = 99999;
    public string Level_Insert_Controller_Times_ID = "1409";
    public int Box_GiveUp_Controller_Times = 99999;
    public string Box_GiveUp_Controller_Times_ID = "1410";

    public readonly Signal<String> scoreChangedSignal = new Signal<String>();

    public readonly Signal<MessageData> CG_WebServiceSignal = new Signal<MessageData>();

    public readonly Signal<MessageData> GC_WebServiceSignal = new Signal<MessageData>();

    public readonly Signal<UICommandData> UI_Signal = new Signal<UICommandData>();

    public readonly Signal<String> Data_Singnal = new Signal<String>();
}
