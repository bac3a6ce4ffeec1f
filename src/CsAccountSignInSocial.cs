/// <summary>
/// Sign-in request and reply bodies. Ball2kMessageSender.CsAccountSignInSocial sets every request
/// field: providerId from the platform, providerUserId from the device ID, and hbType from
/// GetStationType.
/// </summary>
public class CsAccountSignInSocial : BasedProtoMsg
{
    private string _providerId;
    private string _providerUserId;
    private string _runtimePlatform;
    private string _packageName;
    private string _versionName;
    private int _hbType;

    public string providerId {
        set { _providerId = value; }
        get { return _providerId; }
    }
    public string providerUserId {
        set { _providerUserId = value; }
        get { return _providerUserId; }
    }
    public string runtimePlatform {
        set { _runtimePlatform = value; }
        get { return _runtimePlatform; }
    }

    public string packageName {
        set { _packageName = value; }
        get { return _packageName; }
    }

    public string versionName {
        set { _versionName = value; }
        get { return _versionName; }
    }

    public int hbType {
        set { _hbType = value; }
        get { return _hbType; }
    }
}

/// <summary>
/// The reply read by account_sign_in_social. Its accessToken goes into AccessTokenHolder and opens
/// every other sender method.
/// </summary>
public class ScAccountSignInSocial : BasedProtoMsg
{
    private string _accessToken;
    private object _userId;

    public string accessToken
    {
        set { _accessToken = value; }
        get { return _accessToken; }
    }

    /// <summary>
    /// Kept as object; the handler casts it to string, so it must arrive as a string or null.
    /// </summary>
    public object userId
    {
        set { _userId = value; }
        get { return _userId; }
    }
}
