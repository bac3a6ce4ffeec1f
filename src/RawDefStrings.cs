/// <summary>
/// Holds one localized string record keyed by code; the properties zhcnValue and enValue read the
/// differently named fields _zhcn and _en.
/// </summary>
public class RawDefStrings : RawDefBased
{
    private string _code;
    private string _zhcn;
    private string _en;

    public string code
    {
        get => _code;
        set => _code = value;
    }

    public string zhcnValue
    {
        get => _zhcn;
        set => _zhcn = value;
    }

    public string enValue
    {
        get => _en;
        set => _en = value;
    }
}
