/*
 * Forwards game events to reporting. After injection fills MessageSender and ContextDispatcher,
 * the PostConstruct Initialize subscribes three handlers on the context dispatcher. Level and
 * mission changes arrive as BaseInfo and send a single value through MessageSender. Every ad event
 * goes to two paths. AddAdsDetailEvent sends source, show type and action to the server.
 * AddAdsCompEvent handles only the listed action types, sending a combined key to TalkingData and
 * the event to SDKManager.
 */
using System;
using System.Linq;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class GameServerLogReporter
{
    [Inject] public Ball2kMessageSender MessageSender { get; set; }
    [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher ContextDispatcher { get; set; }

    /// <summary>
    /// Only Rewarded, Shown and Clicked actions reach the TalkingData and SDKManager statistics in
    /// AddAdsCompEvent; other actions are still sent as detail reports.
    /// </summary>
    private AdsActionType[] adsActionTypeArray = {AdsActionType.Rewarded, AdsActionType.Shown, AdsActionType.Clicked};

    [PostConstruct]
    public void Initialize()
    {
        // The listeners exist only after Initialize runs, so events dispatched before injection
        // completes are not reported.
        ContextDispatcher.AddListener("Player_PlayerLevelChanged", PlayerLevelListeners);
        ContextDispatcher.AddListener("Player_MissionLevelChanged", PlayerMissionListeners);
        ContextDispatcher.AddListener("Ads_CommonEvent", AddAdsEvent);
    }


    /// <summary>
    /// 【成就事件】角色等级
    /// </summary>
    private void PlayerLevelListeners(IEvent evt)
    {
        // The as-cast gives null when the event data is not a BaseInfo, and reading Level then
        // throws.
        BaseInfo baseInfo = evt.data as BaseInfo;
        MessageSender.SendSystemClientReport(GameServerLogKeys.PlayerLevel, baseInfo.Level);
    }

    /// <summary>
    /// 【成就事件】角色关卡
    /// </summary>
    private void PlayerMissionListeners(IEvent evt)
    {
        BaseInfo baseInfo = evt.data as BaseInfo;
        MessageSender.SendSystemClientReport(GameServerLogKeys.PlayerMission, baseInfo.Mission);
    }

    private void AddAdsEvent(IEvent evt)
    {
        // The comp report is sent before the detail report for the same event.
        AdsEvent adsEvent = evt.data as AdsEvent;
        AddAdsCompEvent(adsEvent);
        AddAdsDetailEvent(adsEvent);
    }

    //对量化指标提供统计

    private void AddAdsCompEvent(AdsEvent adsEvent)
    {
        if (adsActionTypeArray.Contains(adsEvent.ActionType))
        {
            // The key joins source and action with an underscore. For example, a source named X
            // with ActionType Shown gives "X_Shown".
            String adsActionKey = String.Format("{0}_{1}", adsEvent.EventSource, adsEvent.ActionType);

            TalkingData.Instance.Event("adEvent",GameServerLogKeys.AdsComp, adsActionKey);
            SDKManager.Instance.ReportAdEvent(adsEvent);
        }
    }

    /// <summary>
    /// 广告事件上报
    /// </summary>
    /// <param name="adsEvent"></param>
    private void AddAdsDetailEvent(AdsEvent adsEvent)
    {
        MessageSender.SendSystemClientReport(GameServerLogKeys.AdsDetail, adsEvent.EventSource, adsEvent.ShowType, adsEvent.ActionType);
    }
}
