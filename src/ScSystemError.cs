/// <summary>
/// Error reply; code is a string, so system_error compares it against a number turned into text.
/// </summary>
public class ScSystemError : BasedProtoMsg
{
    private string _code;
    private string _message;

    public string code
    {
        set { _code = value; }
        get { return _code; }
    }

    public string message
    {
        set { _message = value; }
        get { return _message; }
    }
}
