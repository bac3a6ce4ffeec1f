/*
 * Receives the server's replies from the message dispatcher and passes them on to the rest of the
 * app. Initialize runs after injection and binds each reply type to one handler. Each handler
 * casts evt.data to the reply class for its type, logs it, and re-dispatches it on the context
 * dispatcher under a string event name. The sign-in handler also writes the shared access token
 * and user ID that later requests depend on. The open-box handler also clears the model's
 * stay-time token.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class Ball2kMessageHandler {

    #region Injection
    private Model model;
    [Inject]
    public Model Model
    {
        set { model = value; }
        get { return model; }
    }

    private IEventDispatcher _contextDispatcher;
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher ContextDispatcher {
        set { _contextDispatcher = value; }
        get { return _contextDispatcher; }
    }

    private IEventDispatcher _messageDispatcher;

    [Inject(Ball2kContextKeys.MESSAGE_DISPATCHER)]
    public IEventDispatcher MessageDispatcher {
        set { _messageDispatcher = value; }
        get { return _messageDispatcher; }
    }

    #endregion

    [PostConstruct]
    public void Initialize() {
        // [PostConstruct] runs only after injection, so MessageDispatcher is set by the time these
        // listeners are added. Each handler's cast assumes evt.data is the class paired with its
        // message type; a payload of another type throws InvalidCastException.
        MessageDispatcher.AddListener(MessageTypeEum.account_sign_in_social, account_sign_in_social);//登陆成功
        MessageDispatcher.AddListener(MessageTypeEum.system_keep_alive, system_keep_alive);//心跳返回
        MessageDispatcher.AddListener(MessageTypeEum.system_error, system_error);//系统内部错误

        MessageDispatcher.AddListener(MessageTypeEum.Ball_getMyEat, getMyEat);//背包信息
        MessageDispatcher.AddListener(MessageTypeEum.Ball_getBallState, Ball_getBallState);//获得红包状态
        MessageDispatcher.AddListener(MessageTypeEum.Ball_openBall, Ball_openBall);//开启红包
        MessageDispatcher.AddListener(MessageTypeEum.Ball_Withdrawal, Ball_Withdrawal);
        MessageDispatcher.AddListener(MessageTypeEum.Ball_getKnapsackOrders, Ball_getKnapsackOrders);//进行中的提现订单
        MessageDispatcher.AddListener(MessageTypeEum.system_getGameOptionValue,system_VersionController);//版本控制
    }

    private void account_sign_in_social(IEvent evt) {
        ScAccountSignInSocial sc = (ScAccountSignInSocial)evt.data;
        Debug.LogFormat("[NetMessage] 登陆成功 {0}", sc.userId);
        // The token is stored before any follow-up dispatch, so sender methods reached from those
        // events pass their AccessTokenHolder check. Until this line runs, every
        // Ball2kMessageSender request except sign-in returns without sending.
        AccessTokenHolder.AccessToken = sc.accessToken;
        // userId is typed object, so this cast succeeds only for a string or null; any other type
        // throws.
        Model.UserId = (string)sc.userId;

        _contextDispatcher.Dispatch("UIController_Send_BallGetMyEat");
        // This is the same condition that makes GetRedGiftReceiveInfo skip its request: running on
        // iPhone while isIosShowBox is not true.
        if (Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox != true)
        {

			_contextDispatcher.Dispatch("UIController_Ios_RedGiftCheck");
		}

        _contextDispatcher.Dispatch("UIController_InstertShowCheck");
        _contextDispatcher.Dispatch("UIController_InstertCheck_Times");
        // SDKManager.Instance may be null, and in that case the login callback is skipped.
        if (SDKManager.Instance != null) {
            SDKManager.Instance.onLogin();
        }
    }

    private void system_keep_alive(IEvent evt) {
        ScSystem_keep_alive sc = (ScSystem_keep_alive)evt.data;
        Debug.LogFormat("[NetMessage] 心跳返回 {0}", sc);
    }

    private void system_error(IEvent evt) {
        ScSystemError sc = (ScSystemError)evt.data;
        Debug.LogFormat("[NetMessage] 系统错误 {0}", sc);
        // Only this one error code raises a UI event; every other error is only logged. code is a
        // string, so the int is turned into text before the comparison.
        if(sc.code == 103021.ToString()) {
            _contextDispatcher.Dispatch("UIController_Triangle_GetNowCoinBackInfoError");
        }
    }
    /// <summary>
    /// 获得背包信息
    /// </summary>
    /// <param name="evt"></param>
    private void getMyEat(IEvent evt) {
        ScBallGetMyEat sc = (ScBallGetMyEat)evt.data;
        Debug.LogFormat("[NetMessage] 背包信息 {0}", sc);

        _contextDispatcher.Dispatch("UIController_Back_BallGetMyEat", sc);

    }
    /// <summary>
    /// 获得历史记录返回
    /// </summary>
    /// <param name="evt"></param>
    private void Ball_getKnapsackOrders(IEvent evt) {
        ScKnapsackOrdersHistory sc = (ScKnapsackOrdersHistory)evt.data;
        Debug.LogFormat("[NetMessage] 获得历史记录返回 {0}", sc);
        _contextDispatcher.Dispatch("UIController_Triangle_GetTriangleHistory_Back", sc);
    }

    /// <summary>
    /// 获得红包状态
    /// </summary>
    /// <param name="evt"></param>
    private void Ball_getBallState(IEvent evt) {
        ScBallGetBallState sc = (ScBallGetBallState)evt.data;
        Debug.LogFormat("连击 [NetMessage] 盒子领取信息 {0}", sc);
        _contextDispatcher.Dispatch("UIController_BackRedGiftReceiveInfo", sc);
    }

    /// <summary>
    /// 打开红包
    /// </summary>
    /// <param name="evt"></param>
    private void Ball_openBall(IEvent evt) {
        ScBall_openBall sc = (ScBall_openBall)evt.data;
        Debug.LogFormat("[NetMessage] 打开盒子信息 {0}", sc);
        _contextDispatcher.Dispatch("UIController_Back_Ball_openBall", sc);
        // This runs after the UI has been handed the open result. The stay-time token is reset
        // next, and only then is Menu_RedGiftReceiveInfoBack sent with RedGiftFrom.Gift as an int.
        model.redGiftToke_StayTime = "";
        _contextDispatcher.Dispatch("Menu_RedGiftReceiveInfoBack", (int)RedGiftFrom.Gift);
    }
    /// <summary>
    /// 获得消息返回
    /// </summary>
    /// <param name="evt"></param>
    private void Ball_Withdrawal(IEvent evt) {
        ScBallWithdrawal sc = (ScBallWithdrawal)evt.data;
        Debug.LogFormat("[NetMessage] 获得消息返回 {0}", sc);
        _contextDispatcher.Dispatch("UIController_Triangle_GetNowCoinBack", sc);
    }
    /// <summary>
    /// 版本控制返回
    /// </summary>
    /// <param name="evt"></param>
    private void system_VersionController(IEvent evt) {
        ScSystem_VersionController sc = (ScSystem_VersionController)evt.data;
        Debug.LogFormat("[NetMessage] 版本控制返回 {0}", sc);
        _contextDispatcher.Dispatch("UIController_VersionController", sc);
    }
}
