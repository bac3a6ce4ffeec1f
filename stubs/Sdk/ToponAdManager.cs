// Stand-in for ToponAdManager, the game's wrapper over the TopOn (AnyThink) ad SDK: every ad shows at once and is reported as "Ads_CommonEvent".
using UnityEngine;

public class ToponAdManager
{
    private static ToponAdManager _instance;

    public static ToponAdManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ToponAdManager();
            }
            return _instance;
        }
    }

    private bool bannerShown;

    /// <summary>
    /// The video counts as watched to the end: it is reported shown and rewarded, then the reward
    /// callback is sent by name to the target.
    /// </summary>
    public void ShowVideo(EventSource source, GameObject target, string callbackMethod)
    {
        Report(source, AdsShowType.RewardedVideo, AdsActionType.Shown);
        Report(source, AdsShowType.RewardedVideo, AdsActionType.Rewarded);
        target.SendMessage(callbackMethod);
    }

    public void ShowInterstitialAd(EventSource source)
    {
        Report(source, AdsShowType.InterstitialAd, AdsActionType.Shown);
    }

    public void ShowInterstitialAd(EventSource source, bool flag, GameObject target, string callbackMethod)
    {
        ShowInterstitialAd(source);
    }

    public void ShowNativeAd(EventSource source, Rect rect)
    {
        Report(source, AdsShowType.NativeAd, AdsActionType.Shown);
    }

    public void CleanNativeAdView()
    {
    }

    public void hideBannerAd()
    {
        bannerShown = false;
    }

    /// <summary>
    /// Only a hidden banner is shown again, so only that is reported.
    /// </summary>
    public void reshowBannerAd()
    {
        if (bannerShown)
        {
            return;
        }
        bannerShown = true;
        Report(null, AdsShowType.BannerAd, AdsActionType.Shown);
    }

    private void Report(object source, AdsShowType showType, AdsActionType actionType)
    {
        StrangeIocUtils.GetContextDispatcher().Dispatch("Ads_CommonEvent", new AdsEvent(source, showType, actionType));
    }
}
