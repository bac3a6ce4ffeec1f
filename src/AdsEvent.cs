/// <summary>
/// Holds one ad event whose show type, action type, source and unit id are fixed by the constructor
/// and exposed read-only; each Is flag compares the stored show type with one AdsShowType value.
/// </summary>
public class AdsEvent
{
	public AdsShowType ShowType
	{
		get
		{
			return this.showType;
		}
	}

	public AdsActionType ActionType
	{
		get
		{
			return this.actionType;
		}
	}

	public object EventSource
	{
		get
		{
			return this.source;
		}
	}

	public string UnitId
	{
		get
		{
			return this.unitId;
		}
	}

	public bool IsRewardedVideo
	{
		get
		{
			return this.showType == AdsShowType.RewardedVideo;
		}
	}

	public bool IsBannerAd
	{
		get
		{
			return this.showType == AdsShowType.BannerAd;
		}
	}

	public bool IsInterstitialAd
	{
		get
		{
			return this.showType == AdsShowType.InterstitialAd;
		}
	}

	public bool IsNativeAd
	{
		get
		{
			return this.showType == AdsShowType.NativeAd;
		}
	}

	/// <summary>
	/// When only a source is passed, the event is a rewarded video with action Rewarded and a null
	/// unit id.
	/// </summary>
	public AdsEvent(object source, AdsShowType showType = AdsShowType.RewardedVideo, AdsActionType actionType = AdsActionType.Rewarded, string unitId = null)
	{
		this.showType = showType;
		this.actionType = actionType;
		this.source = source;
		this.unitId = unitId;
	}

	private readonly AdsShowType showType;

	private readonly AdsActionType actionType;

	private readonly object source;

	private readonly string unitId;
}
