/// <summary>
/// Client event report with one key and up to five values, each already turned to text.
/// </summary>
public class CsSystemClientReport : BasedProtoMsg{
    private string _key;
    private string _value;
    private string _value2;
    private string _value3;
    private string _value4;
    private string _value5;

    public string key
    {
        set { _key = value; }
        get { return _key; }
    }

    public string value
    {
        set { _value = value; }
        get { return _value; }
    }

    public string value2
    {
        set { _value2 = value; }
        get { return _value2; }
    }

    public string value3
    {
        set { _value3 = value; }
        get { return _value3; }
    }

    public string value4
    {
        set { _value4 = value; }
        get { return _value4; }
    }

    public string value5
    {
        set { _value5 = value; }
        get { return _value5; }
    }

}
