using UnityEngine;

/// <summary>
/// Passes sign-in and ad reports to the Android SDKs: AppLogSDK for the login and Play800SDK for
/// the login log and ad shows and clicks. On other platforms it reports nothing.
/// </summary>
public class SDKManager
{
    private static SDKManager _instance;

    public static SDKManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SDKManager();
            }
            return _instance;
        }
    }

    public void onLogin()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        AppLogSDK.Instance.onLogin(StrangeIocUtils.GetInstance<Model>().UserId);
        Play800SDK.Instance.SendLoginLog();
    }

    /// <summary>
    /// Only Shown and Clicked are sent, with the Play800 ad type of the event's ShowType.
    /// </summary>
    public void ReportAdEvent(AdsEvent adsEvent)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        if (adsEvent.ActionType == AdsActionType.Shown)
        {
            Play800SDK.Instance.SendAdShow(GetAdType(adsEvent.ShowType));
        }
        else if (adsEvent.ActionType == AdsActionType.Clicked)
        {
            Play800SDK.Instance.SendAdClick(GetAdType(adsEvent.ShowType));
        }
    }

    private string GetAdType(AdsShowType showType)
    {
        if (showType == AdsShowType.NativeAd)
        {
            return Play800SDK.AD_TYPE_NATIVE;
        }
        if (showType == AdsShowType.InterstitialAd)
        {
            return Play800SDK.AD_TYPE_INTERSTITIAL;
        }
        if (showType == AdsShowType.BannerAd)
        {
            return Play800SDK.AD_TYPE_BANNER;
        }
        return Play800SDK.AD_TYPE_REWARD;
    }
}
