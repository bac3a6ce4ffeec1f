/*
 * Builds request messages and hands them to the injected IGameHttpService. Sign-in needs no token
 * and fills in its own platform, device and package details. Every other method first returns
 * silently when AccessTokenHolder.AccessToken is null or empty, and it stays that way until the
 * sign-in reply has been handled. Each call creates a fresh message, so the only state callers
 * share here is that token.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Ball2kMessageSender
{

    #region Injection
    private IGameHttpService _httpService;
    [Inject]
    public IGameHttpService HttpService {
        set { _httpService = value; }
        get { return _httpService; }
    }
    #endregion


    /// <summary>
    /// The values passed in are not used: providerId is replaced by "20" on Android and on any
    /// non-iPhone platform or "21" on iPhone, and providerUserId is replaced by the device ID.
    /// </summary>
    public void CsAccountSignInSocial(string providerId, string providerUserId)
    {        
        if (Application.platform == RuntimePlatform.Android)
        {
            providerId = "20";  //安卓
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            providerId = "21";  //ios
        }
        else
        {
            providerId = "20";
        }
        providerUserId = TalkingData.Instance.GetDeviceID(); //设备ID
        int stationType = GetStationType();
        CsAccountSignInSocial cs = new CsAccountSignInSocial();
        cs.providerId = providerId;
        cs.providerUserId = providerUserId;
        cs.runtimePlatform = RuntimePlatformToStr();
        cs.packageName = Application.identifier;//应用包名
        cs.versionName = Application.version;   //应用版本号
        cs.hbType = stationType;
        _httpService.SendMessage(cs);
    }

    /// <summary>
    /// Reads the hbType metadata and falls back to 2. For example, "3" gives 3, while null, empty,
    /// "abc" or a number too large for int makes int.Parse fail or be skipped, leaving 2.
    /// </summary>
    private static int GetStationType()
    {
       string type =  AppLogSDK.Instance.getMetaData("ball2k.hbType");
        int hbType = 2;
        if (!string.IsNullOrEmpty(type) )
        {
            try
            {
                hbType = int.Parse(type);
            }
            catch (Exception)
            {
                
            }
        }
        return hbType;
    }

    //转换当前平台
    private string RuntimePlatformToStr() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            return "ios";        
        } else if (Application.platform == RuntimePlatform.Android) {
            return "android";
        }
        return "windows";
    }

    /// <summary>
    /// 定时心跳
    /// </summary>
    /// <param name="clientTimeMillis"></param>
    /// <param name="pingTimeMillis"></param>
    public void CsSystem_keep_alive(string clientTimeMillis, string pingTimeMillis)
    {
        // This guard appears in every method below: without a token the request is dropped, with
        // no error and nothing queued.
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }      
        CsSystem_keep_alive cs = new CsSystem_keep_alive();
        cs.clientTimeMillis = clientTimeMillis;
        cs.pingTimeMillis = pingTimeMillis;
        _httpService.SendMessage(cs);
    }

    public void CsBallGetMyEat()
    {
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }
        CsBallGetMyEat cs = new CsBallGetMyEat();
        _httpService.SendMessage(cs);
    }
    public void GetRedGiftReceiveInfo(int redPacketType, int redPacketParam = 0)
    {
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }

        // On iPhone the state request goes out only when isIosShowBox is true, matching the
        // handler's sign-in check.
        if (Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox != true)
        {
            return;
        }

        CsBallGetBallState cs = new CsBallGetBallState();
        cs.redPacketType = redPacketType;
        // How redPacketParam is chosen: RemoveBall sends the caller's value, StayTime always sends
        // 100, and any other type leaves the int default of 0. For example,
        // GetRedGiftReceiveInfo(2, 7) sends 100.
        if(redPacketType == RedGiftState.RemoveBall)
        {
            cs.redPacketParam = redPacketParam;
        }
        else
        {
            if (redPacketType == RedGiftState.StayTime) {
                cs.redPacketParam = 100;
            }
        }

        _httpService.SendMessage(cs);
    }

    public void SendBall_openBall(string redPacketToken,int giveUpFlag = 0)
    {
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }
        CsBall_openBall cs = new CsBall_openBall();
        cs.redPacketToken = redPacketToken;
        cs.giveUpFlag = giveUpFlag;
        _httpService.SendMessage(cs);
    }

    /// <summary>
    /// Every value goes through ObjectUtils.NullSafeToString, because the message carries only
    /// strings.
    /// </summary>
    public void SendSystemClientReport(string key, object value, object value2 = null, object value3 = null, object value4 = null, object value5 = null)
    {
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }
        CsSystemClientReport cs = new CsSystemClientReport();
        cs.key = key;
        cs.value =          ObjectUtils.NullSafeToString(value, false);
        cs.value2 =         ObjectUtils.NullSafeToString(value2, false);
        cs.value3 =         ObjectUtils.NullSafeToString(value3, false);
        cs.value4 =         ObjectUtils.NullSafeToString(value4, false);
        cs.value5 =         ObjectUtils.NullSafeToString(value5, false);
        _httpService.SendMessage(cs);
    }

    /// <summary>
    /// The caller builds the whole withdrawal message, and it is sent as given; only the token is
    /// checked here.
    /// </summary>
    public void Cs_Ball_Withdrawal(CsBallWithdrawal cs)
    {
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken))
        {
            return;
        }
        _httpService.SendMessage(cs);
    }



    public void CsGetTriangleHistory() {
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken)) {
            return;
        }
        CsKnapsackOrdersHistory cs = new CsKnapsackOrdersHistory();
        _httpService.SendMessage(cs);
    }


    public void CsSystem_VersionController(string appVersion, string optionId) {
        if (string.IsNullOrEmpty(AccessTokenHolder.AccessToken)) {
            return;
        }
        CsSystem_VersionController cs = new CsSystem_VersionController();
        cs.appVersion = appVersion;
        cs.optionId = optionId;
        _httpService.SendMessage(cs);
    }
}
