/// <summary>
/// Holds one raw option record: an integer id and an untyped value.
/// </summary>
public class RawDefOption : RawDefBased
{
    private int _id;
    private object _value;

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
}
