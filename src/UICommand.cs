/*
 * Handles screen switching and server round trips. Execute retains the command and binds each
 * UIController_ event to a handler. Screen requests arrive as UICommandData and toggle a view
 * taken from model.UI_View_Dic. Outgoing requests go through the injected Ball2kMessageSender, and
 * each reply handler stores its data in the shared Model or in GameSignalManager, then dispatches
 * follow-up events that refresh menus and screens. Later steps rely on earlier replies: the red
 * gift info reply sets the tokens and redGiftState, and model.myEat must exist before a claim or
 * withdrawal reply writes its wallet.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class UICommand : EventCommand
{
    private Model _model;

    [Inject]
    public Model model
    {
        get
        {
            return _model;
        }
        set
        {
            _model = value;
        }
    }
    private Ball2kMessageSender messageSender;

    [Inject]
    public Ball2kMessageSender MessageSender
    {
        get
        {
            return messageSender;
        }
        set
        {
            messageSender = value;
        }
    }
    public override void Execute()
    {
        // Retain keeps this command and every listener below alive after Execute. The three
        // handlers declared without an IEvent parameter are bound here too and ignore any payload.
        Retain();
        Debug.Log("UI控制器");
        dispatcher.AddListener(ApplicationCmd.UIController_ToOtherScreen, UIController_ToOtherScreen);
        dispatcher.AddListener(ApplicationCmd.UIController_MenuTipsUIShow, UIController_MenuTipsUIShow);
        dispatcher.AddListener(ApplicationCmd.UIController_GetRedGiftReceiveInfo, UIController_GetRedGiftReceiveInfo);
        dispatcher.AddListener(ApplicationCmd.UIController_BackRedGiftReceiveInfo, UIController_BackRedGiftReceiveInfo);
        dispatcher.AddListener(ApplicationCmd.UIController_Send_Ball_openBall, UIController_Send_Ball_openBall);
        dispatcher.AddListener(ApplicationCmd.UIController_Back_Ball_openBall, UIController_Back_Ball_openBall);
        dispatcher.AddListener(ApplicationCmd.UIController_Send_BallGetMyEat, UIController_Send_BallGetMyEat);
        dispatcher.AddListener(ApplicationCmd.UIController_Back_BallGetMyEat, UIController_Back_BallGetMyEat);
        dispatcher.AddListener(ApplicationCmd.UIController_Triangle_SendUserInfo, UIController_Triangle_SendUserInfo);
        dispatcher.AddListener(ApplicationCmd.UIController_Triangle_GetNowCoinBack, UIController_Triangle_GetNowCoinBack);
        dispatcher.AddListener(ApplicationCmd.UIController_Triangle_GetTriangleHistory, UIController_Triangle_GetTriangleHistory);
        dispatcher.AddListener(ApplicationCmd.UIController_Triangle_GetTriangleHistory_Back, UIController_Triangle_GetTriangleHistory_Back);
        dispatcher.AddListener(ApplicationCmd.UIController_VersionController, UIController_VersionController);
        dispatcher.AddListener(ApplicationCmd.UIController_Ios_RedGiftCheck, UIController_Ios_RedGiftCheck);
        dispatcher.AddListener(ApplicationCmd.UIController_InstertShowCheck, UIController_InstertShowCheck);
        dispatcher.AddListener(ApplicationCmd.UIController_InstertCheck_Times, UIController_InstertCheck_Times);
    }

    /// <summary>
    /// The UIname must be a key of model.UI_View_Dic, because the looked-up view is used without a
    /// null check. For example, UICommandData(UIName.ShopUI, true) shows the shop view, triggers
    /// the menu tips if this is the first show, and hides the banner ad.
    /// </summary>
    void UIController_ToOtherScreen(IEvent a)
    {
        model.UI_View_Dic.TryGetValue(((UICommandData)a.data).UIname, out strange.extensions.mediation.impl.View tempView);
        tempView.ShowVisible(((UICommandData)a.data).IsShow);
        // The tips event fires once. The first time any view other than RedGiftAdUI is shown, the
        // flag is set, so later shows skip this branch.
        if (((UICommandData)a.data).UIname != UIName.RedGiftAdUI 
            && ((UICommandData)a.data).IsShow && !model.isShowMenuTipsUI)
        {
            model.isShowMenuTipsUI = true;
            dispatcher.Dispatch(ApplicationCmd.UIController_MenuTipsUIShow,true);
        }

        // The banner is hidden whenever ShopUI, TurnUI or OverUI is named, whether the request
        // shows or hides that view.
        if (((UICommandData)a.data).UIname == UIName.ShopUI || ((UICommandData)a.data).UIname == UIName.TurnUI || ((UICommandData)a.data).UIname == UIName.OverUI) {
            ToponAdManager.Instance.hideBannerAd();//隐藏底部横幅广告
         }
    }
    /// <summary>
    /// 菜单状态Tips显示
    /// </summary>
    /// <param name="a"></param>
    void UIController_MenuTipsUIShow(IEvent a)
    {
        dispatcher.Dispatch(ApplicationCmd.Menu_ShowTipsUI, a.data);
    }
    /// <summary>
    /// 要红包信息
    /// </summary>
    /// <param name="a"></param>
    void UIController_GetRedGiftReceiveInfo(IEvent a)
    {
        // A payload that is not a boxed int throws on this cast before any request is sent.
        MessageSender.GetRedGiftReceiveInfo((int)a.data,model.redGift_RemoveBall_OnBatterNum);
    }
    /// <summary>
    /// Handles the red gift info reply according to redPacketType. A stateCode of 0 keeps the token
    /// and any other code blanks it; packet types other than RemoveBall and StayTime change
    /// nothing.
    /// </summary>
    void UIController_BackRedGiftReceiveInfo(IEvent a)
    {
        ScBallGetBallState _msg = (ScBallGetBallState)a.data;
        if (_msg.redPacketType == RedGiftState.RemoveBall) {
            if (_msg.stateCode == 0)
            {
                model.redGiftToke_RemoveBall = _msg.redPacketToken;
                // Send_Ball_openBall picks its token by this state, so setting it here ties the
                // next claim to the RemoveBall token.
                model.redGiftState = RedGiftState.RemoveBall;
                model.redGiftUI_OpenState = RedGiftState.OpenState;
                // This goes through MenuCommand back into UIController_ToOtherScreen, which shows
                // RedGiftAdUI; a failed reply opens no screen.
                dispatcher.Dispatch(ApplicationCmd.Menu_MoveToOtherScreen, new UICommandData(UIName.RedGiftAdUI, true));
                dispatcher.Dispatch(ApplicationCmd.MainGame_ClearBatterNum);
            }
            else
            {
                model.redGiftToke_RemoveBall = "";

            }
            return;
        }
        else if (_msg.redPacketType == RedGiftState.StayTime)
        {
            // This branch leaves model.redGiftState unchanged and notifies the menu on success and
            // failure alike. Listeners of Menu_RedGiftReceiveInfoBack find
            // model.redGiftToke_StayTime empty after a failure.
            if (_msg.stateCode == 0)
            {
                model.redGiftToke_StayTime = _msg.redPacketToken;
                dispatcher.Dispatch(ApplicationCmd.Menu_RedGiftReceiveInfoBack);
                return;
            }
            else
            {
                model.redGiftToke_StayTime = "";
                dispatcher.Dispatch(ApplicationCmd.Menu_RedGiftReceiveInfoBack);
            }
        }
    }
    /// <summary>
    /// 发送领取红包请求{0领取，1放弃}
    /// </summary>
    /// <param name="a"></param>
    void UIController_Send_Ball_openBall(IEvent a)
    {
        // The token sent depends on model.redGiftState; in any state other than RemoveBall or
        // StayTime, no request is made.
        if (model.redGiftState == RedGiftState.RemoveBall)
        {
            // Only a boxed int 1 means give up; null or any other value sends 0, which means
            // claim.
            if (a.data != null && (int)a.data == 1)
                MessageSender.SendBall_openBall(model.redGiftToke_RemoveBall, 1);
            else 
                MessageSender.SendBall_openBall(model.redGiftToke_RemoveBall, 0);
            return;
        }
        else if (model.redGiftState == RedGiftState.StayTime)
        {
            if (a.data != null && (int)a.data == 1)
                MessageSender.SendBall_openBall(model.redGiftToke_StayTime, 1);
            else
                MessageSender.SendBall_openBall(model.redGiftToke_StayTime, 0);
        }
    }
    /// <summary>
    /// 返回是否领取红包数据
    /// </summary>
    /// <param name="a"></param>
    void UIController_Back_Ball_openBall(IEvent a)
    {
        // The whole reply is stored in model.TriangleInfo before the flag is checked, so this
        // happens for a give-up as well.
        ScBall_openBall _msg = (ScBall_openBall)a.data;
        model.TriangleInfo = _msg;
        // Any giveUpFlag other than 1 counts as a claim. Box_SuccBackSingle is dispatched before
        // the balance is copied, so model.myEat and its wallet must already exist from an earlier
        // GetMyEat reply.
        if (_msg.giveUpFlag != 1)
        {
            model.redGiftUI_OpenState = RedGiftState.GetState;
            dispatcher.Dispatch(ApplicationCmd.Box_SuccBackSingle, _msg);//领取成功后，LevelUpUI做的回掉处理
            model.myEat.wallet.balance = _msg.wallet.balance;
            dispatcher.Dispatch(ApplicationCmd.Menu_ResetNowCoinText);
        }
    
    }
    /// <summary>
    /// 发送获取三角里的信息
    /// </summary>
    void UIController_Send_BallGetMyEat()
    {
        // Sends the request and returns; the model changes only when a
        // UIController_Back_BallGetMyEat event carries a reply.
        MessageSender.CsBallGetMyEat();
    }
    /// <summary>
    /// 返回三角里的信息
    /// </summary>
    /// <param name="a"></param>
    void UIController_Back_BallGetMyEat(IEvent a)
    {
        // Each reply replaces model.myEat. The first one, while isCanFirstGetMyEatInfo is true,
        // only refreshes the coin text and clears the flag; every later reply opens TriangleUI.
        ScBallGetMyEat _msg = (ScBallGetMyEat)a.data;
        model.myEat = _msg;
        if (model.isCanFirstGetMyEatInfo)
        {
            model.isCanFirstGetMyEatInfo = false;
            dispatcher.Dispatch(ApplicationCmd.Menu_ResetNowCoinText);
        }
        else {
            dispatcher.Dispatch(ApplicationCmd.Menu_MoveToOtherScreen, new UICommandData(UIName.TriangleUI, true));
        }
      
    }
    /// <summary>
    /// 发送用户姓名和支付宝信息
    /// </summary>
    /// <param name="a"></param>
    void UIController_Triangle_SendUserInfo(IEvent a) {
        // The as cast means a payload of any other type reaches the sender as null instead of
        // throwing here.
        MessageSender.Cs_Ball_Withdrawal(a.data as CsBallWithdrawal);
    }
    /// <summary>
    /// 提现成功,刷新余额在上层UI同时刷新三角UI数据状态
    /// </summary>
    /// <param name="a"></param>
    void UIController_Triangle_GetNowCoinBack(IEvent a) {
        // The whole wallet object is replaced, whereas the claim reply copies only the balance.
        // The coin text is refreshed before the withdrawal order goes to the triangle UI.
        ScBallWithdrawal _msg = (ScBallWithdrawal)a.data;      
        model.myEat.wallet = _msg.wallet;
        dispatcher.Dispatch(ApplicationCmd.Menu_ResetNowCoinText);
        dispatcher.Dispatch(ApplicationCmd.UIController_Triangle_GetNowCoinBackSuccToTriangleUI,_msg.withdrawalOrder);
    }
    /// <summary>
    /// 请求取现记录
    /// </summary>
    void UIController_Triangle_GetTriangleHistory() {
        MessageSender.CsGetTriangleHistory();
    }
    /// <summary>
    /// 返回已领取记录
    /// </summary>
    /// <param name="a"></param>
    void UIController_Triangle_GetTriangleHistory_Back(IEvent a) {
        // The cast checks the payload type here, so a wrong type throws InvalidCastException
        // before the view event is sent.
        dispatcher.Dispatch(ApplicationCmd.UIController_Triangle_GetTriangleHistoryBack_ToView, (ScKnapsackOrdersHistory)a.data);
    }
    /// <summary>
    /// 版本控制返回
    /// </summary>
    /// <param name="a"></param>
    void UIController_VersionController(IEvent a) {
        // Each optionId check runs on its own, and each display setting here can only be turned
        // on: a value of "1" sets it to true and any other value leaves it as it was. For example,
        // optionId "1501" with value "1" sets isIosShowBox and dispatches Menu_Open_IosRedGift.
        ScSystem_VersionController _msg = (ScSystem_VersionController)a.data;
        Debug.LogFormat("[NetMessage] 版本控制返回 {0}",_msg);
        if (_msg.optionId == "1501")
        {
            if (_msg.value == "1")
            {
                GameSignalManager.getInstance().isIosShowBox = true;
                dispatcher.Dispatch(ApplicationCmd.Menu_Open_IosRedGift);//刷新Appstore红包入口请求
            }
        }
        if (_msg.optionId == GameSignalManager.getInstance().InsertAd_id_level_ios)
        {
            if (_msg.value == "1")
            {
                GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios = true;
            }
        }
        if (_msg.optionId == GameSignalManager.getInstance().InsertAd_id_box_ios)
        {
            if (_msg.value == "1")
            {
                GameSignalManager.getInstance().isCanShow_box_InsertAd_ios = true;
            }
        }
        if (_msg.optionId == GameSignalManager.getInstance().InsertAd_id_level_android)
        {
            if (_msg.value == "1")
            {
                GameSignalManager.getInstance().isCanShow_Level_InsertAd_android = true;
            }
        }
        if (_msg.optionId == GameSignalManager.getInstance().InsertAd_id_box_android)
        {
            if (_msg.value == "1")
            {
                GameSignalManager.getInstance().isCanShow_box_InsertAd_android = true;
            }
        }
        // The value is parsed whatever it holds: "3" sets the count to 3, and a non-numeric value
        // makes int.Parse throw FormatException.
        if (_msg.optionId == GameSignalManager.getInstance().Level_Insert_Controller_Times_ID)
        {           
                GameSignalManager.getInstance().Level_Insert_Controller_Times = int.Parse(_msg.value);            
        }
        if (_msg.optionId == GameSignalManager.getInstance().Box_GiveUp_Controller_Times_ID)
        {            
                GameSignalManager.getInstance().Box_GiveUp_Controller_Times = int.Parse(_msg.value);          
        }
    }
    /// <summary>
    /// 发送苹果审核
    /// </summary>
    void UIController_Ios_RedGiftCheck()
    {
        // Runs only on the iOS player and only while isIosShowBox is false. Once
        // UIController_VersionController has set that flag, further calls send nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameSignalManager.getInstance().isIosShowBox)
                MessageSender.CsSystem_VersionController(Application.version, "1501");
        }
    }
    /// <summary>
    /// 插屏开启控制检测
    /// </summary>
    void UIController_InstertShowCheck()
    {
        // Asks only about the ad settings that are still off on the current platform: up to two
        // requests on iOS or Android, and none on other platforms.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios)
                MessageSender.CsSystem_VersionController(Application.version, GameSignalManager.getInstance().InsertAd_id_level_ios);
            if (!GameSignalManager.getInstance().isCanShow_box_InsertAd_ios)
                MessageSender.CsSystem_VersionController(Application.version, GameSignalManager.getInstance().InsertAd_id_box_ios);
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!GameSignalManager.getInstance().isCanShow_Level_InsertAd_android)
                MessageSender.CsSystem_VersionController(Application.version, GameSignalManager.getInstance().InsertAd_id_level_android);
            if (!GameSignalManager.getInstance().isCanShow_box_InsertAd_android)
                MessageSender.CsSystem_VersionController(Application.version, GameSignalManager.getInstance().InsertAd_id_box_android);
        }
    }
    /// <summary>
    /// 插屏开启次数检测
    /// </summary>
    void UIController_InstertCheck_Times()
    {

        // A count is requested only while it still holds 99999, using the version string "default"
        // rather than Application.version. After a parsed reply replaces the value, this check
        // sends nothing.
        if (GameSignalManager.getInstance().Level_Insert_Controller_Times == 99999)
        {
            MessageSender.CsSystem_VersionController("default", GameSignalManager.getInstance().Level_Insert_Controller_Times_ID);
        }
        if (GameSignalManager.getInstance().Box_GiveUp_Controller_Times == 99999)
        {
            MessageSender.CsSystem_VersionController("default", GameSignalManager.getInstance().Box_GiveUp_Controller_Times_ID);
        }
    }
}

/// <summary>
/// The payload for screen switch events. The two-argument constructor leaves UIState at 0.
/// </summary>
public class UICommandData
{
    //界面类型
    public int UIname;
    //是否显示
    public bool IsShow;
    //界面状态
    public int UIState;
    public UICommandData(int uiName, bool isShow)
    {
        UIname = uiName;
        IsShow = isShow;
    }
    public UICommandData(int uiName, bool isShow,int uiState)
    {
        UIname = uiName;
        IsShow = isShow;
        UIState = uiState;
    }
}
/// <summary>
/// 界面类型枚举
/// </summary>
public class UIName
{
    /// <summary>
    /// These values are keys into model.UI_View_Dic. They are static fields rather than constants,
    /// so they can be reassigned at run time, and comparisons always read the current value.
    /// </summary>
    public static int MenuUI = 1;
    public static int OverUI = 2;
    public static int GlobalUI = 3;
    public static int ShopUI = 4;
    public static int TurnUI=5;
    public static int RedGiftAdUI = 6;
    public static int TriangleUI = 7; //三角里

    public static int LevleUPUI = 8;
    public static int FullLevelNowCoinUI = 9;
    public static int TipsUI = 10;
    public static int KeyBoxUI = 11;

}
