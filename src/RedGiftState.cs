/// <summary>
/// Red-packet type codes sent by GetRedGiftReceiveInfo, plus two state strings.
/// </summary>
public class RedGiftState {

    public static readonly int RemoveBall = 1;
    public static readonly int StayTime = 2;
    public static readonly string OpenState = "Open";
    public static readonly string GetState = "Get";
}
