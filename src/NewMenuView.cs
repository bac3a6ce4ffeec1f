/*
 * Drives the box-gift panel boxCon. Init finds the panel's children by path and wires its close,
 * triangle and double buttons. Box_SuccBackSingle, given a box reply, hides an active level-up
 * view, opens the panel, hides the banner ad and dispatches Event_CheckLevelConAndBoxCon. It then
 * shows a native ad over adBg's screen rectangle and fills the amount and balance labels. Closing
 * the panel hides it, clears the native ad and restores the banner. A chain of Invoke calls steps
 * the countdown buttons to the close button one second apart.
 */
using Mmo;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// （新）按钮交互界面（宝箱）
/// </summary>
public class NewMenuView : strange.extensions.mediation.impl.View
{
    internal const string Event_OnClickBoxBtn = "Event_OnClickBoxBtn";

    internal const string Event_OnClickSuccConBoxOpenBtn = "Event_OnClickSuccConBoxOpenBtn";

    internal const string Event_OnClickTriangleBtn = "Event_OnClickTriangleBtn";

    //点击关闭红包宝箱
    internal const string Event_OnClickCanDoubleBoxIcon = "Event_OnClickCanDoubleBoxIcon";


    //点击双倍按钮
    internal const string Event_OnClickDoubleBtn = "Event_OnClickDoubleBtn";

    //检查宝箱界面状态2界面中的一个是否打开了;
    internal const string Event_CheckLevelConAndBoxCon = "Event_CheckLevelConAndBoxCon";


    /// <summary>
    /// 宝箱界面
    /// </summary>
    public GameObject boxCon;


    //2倍的TimeClose按钮
    GameObject TimeShowCloseBtn;

    GameObject TimeShowThreeBtn;

    GameObject TimeShowTwoBtn;

    GameObject TimeShowOneBtn;

    GameObject closeBtn;



    GameObject boxLeftPriceText;

    GameObject boxLeftFooterText;

    //三角
    GameObject TriangleBtn;

    //领取2倍翻倍按钮
    GameObject DoubleBtn;

    // 广告底图
    GameObject adBg;

    [Inject]
    public IEventDispatcher dispatcher { get; set; }
    [Inject] public Model model { get; set; }
    /// <summary>
    /// 初始化
    /// </summary>
    internal void Init()
    {
        // Init must run before Box_SuccBackSingle, the countdown methods or OnClickCloseBtn,
        // because they all use these fields.
        boxCon = base.gameObject.transform.Find("BoxGiftUI").gameObject;
        TimeShowCloseBtn = boxCon.transform.Find("BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/TimeShowCloseBtn").gameObject;
        // TimeShowCloseBtn and closeBtn share OnClickCloseBtn, so both close the panel the same
        // way.
        TimeShowCloseBtn.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);

        TimeShowThreeBtn = boxCon.transform.Find("BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/TimeShowThreeBtn").gameObject;
        TimeShowTwoBtn = boxCon.transform.Find("BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/TimeShowTwoBtn").gameObject;
        TimeShowOneBtn = boxCon.transform.Find("BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/TimeShowOneBtn").gameObject;
        closeBtn = boxCon.transform.Find("BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/CloseBtn").gameObject;

        closeBtn.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);

        boxLeftPriceText = boxCon.transform.Find("BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/BoxLeftShowCon/ShowText").gameObject;
        boxLeftFooterText = boxCon.transform.Find("BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/BoxLeftShowCon/ShowAnotherText").gameObject;

        TriangleBtn = boxCon.transform.Find("BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/TriangleBtn").gameObject;
        TriangleBtn.AddComponent<Button>().onClick.AddListener(OnClickTriangleBtn);

        DoubleBtn = boxCon.transform.Find("BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/DoubleBtn").gameObject;
        DoubleBtn.AddComponent<Button>().onClick.AddListener(OnClickDoubleBtn);
        adBg = boxCon.transform.Find("BoxGiftUICenter/DownCon/ADCon/bg/adBg").gameObject;
    }
    void OnClickBoxBtn()
    {
        dispatcher.Dispatch(Event_OnClickBoxBtn);
    }

    void OnClickCanDoubleBoxIcon()
    {

    }

    void OnClickSuccConBoxOpenBtn()
    {
        dispatcher.Dispatch(Event_OnClickSuccConBoxOpenBtn);
    }

    internal void Box_SuccBackSingle(ScBall_openBall msg)
    {
        model.UI_View_Dic.TryGetValue(UIName.LevleUPUI, out View src);
        if (src != null && src.gameObject.activeSelf)
        {
            src.ShowVisible(false);
        }

        // The panel is activated before Event_CheckLevelConAndBoxCon is dispatched, because that
        // check acts only while boxCon is active.
        boxCon.SetActive(true);

        ToponAdManager.Instance.hideBannerAd();
        dispatcher.Dispatch(NewMenuView.Event_CheckLevelConAndBoxCon);

        // FindGameObjectWithTag returns null when no object carries the CanvasUI tag, and
        // GetComponent then throws.
        Canvas canvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();

        // Converts adBg's RectTransform into a rectangle in the AndroidScreen space, so the native
        // ad is placed over adBg.
        Rect adBgRect = GuiUtils.GetRectInCanvas(
            adBg.GetComponent<RectTransform>(),
            canvas,
            Camera.main,
            GuiUtils.SpaceType.AndroidScreen);

        ToponAdManager.Instance.ShowNativeAd(EventSource.BoxConNative, adBgRect);
        //展示奖励页面
        TimeShowCloseBtn.SetActive(true);
        TimeShowThreeBtn.SetActive(false);
        TimeShowTwoBtn.SetActive(false);
        TimeShowOneBtn.SetActive(false);

        closeBtn.SetActive(false);
        DoubleBtn.SetActive(false);
        TriangleBtn.SetActive(true);

        // Both amounts come from the reply message, not from the model, and each gets the same
        // currency suffix.
        boxLeftPriceText.GetComponent<Text>().text = msg.redPacketAmount + "元";
        boxLeftFooterText.GetComponent<Text>().text = "当前余额:" + msg.wallet.balance + "元";

    }

    void AdPlayerComplete()
    {
    }


    // 点击领取三角
    void OnClickTriangleBtn()
    {
        dispatcher.Dispatch(Event_OnClickTriangleBtn);

    }

    // 点击双倍红包按钮
    void OnClickDoubleBtn()
    {
        //广告去掉直接是通关领取红包

    }

    void DispatchDoubleBtn()
    {
        dispatcher.Dispatch(Event_OnClickDoubleBtn);
    }

    void OnClickIcon()
    {
        dispatcher.Dispatch(Event_OnClickCanDoubleBoxIcon);
    }


    #region 倒计时
    /// <summary>
    /// Each step hides the current digit, shows the next one and schedules the following step after
    /// 1 second. Invoke uses name strings, so these must match the method names.
    /// </summary>
    void ShowTimeThreeBtn()
    {
        TimeShowThreeBtn.SetActive(false);
        TimeShowTwoBtn.SetActive(true);
        Invoke("TimeOne", 1);
    }
    void TimeOne()
    {
        TimeShowTwoBtn.SetActive(false);
        TimeShowOneBtn.SetActive(true);
        Invoke("TimeClose", 1);
    }

    void TimeClose()
    {
        TimeShowOneBtn.SetActive(false);
        closeBtn.SetActive(true);
    }
    #endregion


    /// <summary>
    /// Hides the panel before clearing the native ad and bringing the banner back.
    /// </summary>
    void OnClickCloseBtn()
    {
        boxCon.SetActive(false);
        ToponAdManager.Instance.CleanNativeAdView();
        ToponAdManager.Instance.reshowBannerAd();
    }
}
