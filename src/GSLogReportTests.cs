/*
 * Test helper that fakes ad lifecycle events by dispatching Ads_CommonEvent on the context
 * dispatcher, so listeners of that event can be exercised on demand.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class GSLogReportTests
{
	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher ContextDispatcher { get; set; }

	/// <summary>
	/// Sends six events in order: an interstitial Shown then Clicked from TurningDraw, then a
	/// rewarded video Shown, Clicked, Rewarded and Closed from MissionClearBall, each with null as
	/// the last argument.
	/// </summary>
	public void TestAds()
	{
		
		//插屏
		ContextDispatcher.Dispatch("Ads_CommonEvent", new AdsEvent(EventSource.TurningDraw, AdsShowType.InterstitialAd, AdsActionType.Shown, null));
		ContextDispatcher.Dispatch("Ads_CommonEvent", new AdsEvent(EventSource.TurningDraw, AdsShowType.InterstitialAd, AdsActionType.Clicked, null));
		//视频
		ContextDispatcher.Dispatch("Ads_CommonEvent", new AdsEvent(EventSource.MissionClearBall, AdsShowType.RewardedVideo, AdsActionType.Shown, null));
		ContextDispatcher.Dispatch("Ads_CommonEvent", new AdsEvent(EventSource.MissionClearBall, AdsShowType.RewardedVideo, AdsActionType.Clicked, null));
		ContextDispatcher.Dispatch("Ads_CommonEvent", new AdsEvent(EventSource.MissionClearBall, AdsShowType.RewardedVideo, AdsActionType.Rewarded, null));
		ContextDispatcher.Dispatch("Ads_CommonEvent", new AdsEvent(EventSource.MissionClearBall, AdsShowType.RewardedVideo, AdsActionType.Closed, null));
	}
}
