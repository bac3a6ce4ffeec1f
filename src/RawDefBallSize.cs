/// <summary>
/// Holds one raw ball size record: an integer id and an untyped size ratio.
/// </summary>
public class RawDefBallSize : RawDefBased
{
    private int _id;
    private object _sizeRatio;

    public int id
    {
        get => _id;
        set => _id = value;
    }

    public object sizeRatio
    {
        get => _sizeRatio;
        set => _sizeRatio = value;
    }
}
