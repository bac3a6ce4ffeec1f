/// <summary>
/// What happened to an ad. The name goes into the report keys, e.g. "ShopBuy_Shown".
/// </summary>
public enum AdsActionType
{
    Rewarded,
    Shown,
    Clicked,
    Closed
}
