/// <summary>
/// Heartbeat request and reply. Both request times travel as strings, and CsSystem_keep_alive
/// passes them on unchanged.
/// </summary>
public class CsSystem_keep_alive : BasedProtoMsg
{
    private string _clientTimeMillis;
    private string _pingTimeMillis;

    public string clientTimeMillis
    {
        set { _clientTimeMillis = value; }
        get { return _clientTimeMillis; }
    }

    public string pingTimeMillis
    {
        set { _pingTimeMillis = value; }
        get { return _pingTimeMillis; }
    }
}

/// <summary>
/// Reply holding clientTimeMillis and serverTime; system_keep_alive only logs it.
/// </summary>
public class ScSystem_keep_alive : BasedProtoMsg
{
    private string _clientTimeMillis;
    private string _serverTime;
    public string clientTimeMillis
    {
        set { _clientTimeMillis = value; }
        get { return _clientTimeMillis; }
    }

    public string serverTime
    {
        set { _serverTime = value; }
        get { return _serverTime; }
    }
}
