/// <summary>
/// Holds one raw ball definition: an integer id plus untyped values for value, display value,
/// experience and score rewards, mesh image and mesh color. Every field except id is object-typed,
/// so it can hold any value, and the plain get/set properties perform no conversion or validation.
/// </summary>
public class RawDefBall : RawDefBased
{
    private int _id;
    private object _value;
    private object _displayValue;
    private object _rewardExp;
    private object _rewardScore;
    private object _meshImg;
    private object _meshColor;

    public int id
    {
        get => _id;
        set => _id = value;
    }

    public object value
    {
        get => _value;
        set => _value = value;
    }

    public object displayValue
    {
        get => _displayValue;
        set => _displayValue = value;
    }

    public object rewardExp
    {
        get => _rewardExp;
        set => _rewardExp = value;
    }

    public object rewardScore
    {
        get => _rewardScore;
        set => _rewardScore = value;
    }

    public object meshImg
    {
        get => _meshImg;
        set => _meshImg = value;
    }

    public object meshColor
    {
        get => _meshColor;
        set => _meshColor = value;
    }
}
