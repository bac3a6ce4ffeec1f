/// <summary>
/// Kind of ad an AdsEvent reports. It is an enum so that AdsEvent can use it as a default
/// parameter value.
/// </summary>
public enum AdsShowType
{
    RewardedVideo,
    BannerAd,
    InterstitialAd,
    NativeAd
}
