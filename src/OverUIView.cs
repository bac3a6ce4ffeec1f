/*
 * Drives the game-over screen, which has a main score panel and a confirm panel. The screen is
 * shown and hidden through ShowVisible, which also places a native ad over the adBg area. Button
 * clicks are turned into the string events declared at the top and sent on the injected
 * dispatcher. init must run before ShowVisible, ShowcurNum or SetUIState, because it resolves
 * every child object they use. The Show and Event_ChoiceUIState events are sent on every
 * visibility change, whether it shows or hides the screen.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class OverUIView : View {

    #region Event

    internal const string BackToMenu = "BackToMenu";
    internal const string ADPLAYMenu = "ADPLAYMenu";
    internal const string RESTMenu = "RESTMenu";

    internal const string Show = "Show";

    internal const string Event_OnClickCloseBtn = "Event_OnClickCloseBtn";
    internal const string Event_ChoiceUIState = "Event_ChoiceUIState";

    #endregion

    #region Members

    [Inject]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { set; get; }

    GameObject NumText;
    GameObject HiNumText;
    GameObject choiceText;
    GameObject choiceHText ;
    GameObject restBtn;
    GameObject ADBtn;
    GameObject OverUI;
    GameObject SureUI;
    GameObject CloseBtn;
    GameObject SureBtn;
    GameObject bg;
    GameObject adBg;

    #endregion


    #region Methods


    internal void init()
    {

        NumText = gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport").Find("OverUI").Find("UpCon").Find("Numtext").gameObject;
        HiNumText = gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport").Find("OverUI").Find("UpCon").Find("HiNumtext").gameObject;
        choiceText = gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport").Find("OverUI").Find("UpCon").Find("huodeTxt").gameObject;
        choiceHText = gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport").Find("OverUI").Find("UpCon").Find("text2").gameObject;


        restBtn = gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport").Find("OverUI").Find("restBtn").gameObject;
        ADBtn  = gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport").Find("OverUI").Find("Btn").gameObject;
        OverUI = gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport").Find("OverUI").gameObject;
        SureUI = gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport").Find("SureUI").gameObject;
        CloseBtn = gameObject.transform.Find("ScreenAdaption_OverUI_RightUp").Find("CloseBtn").gameObject;
        SureBtn = SureUI.transform.Find("SureBtn").gameObject;
        bg = SureUI.transform.Find("bg").gameObject;
        adBg = gameObject.transform.Find("ScreenAdaption_OverUI_Center").Find("Viewport").Find("adBg").gameObject;

        // Buttons are added at runtime, so calling init again would attach a duplicate listener to
        // each object.
        restBtn.AddComponent<Button>().onClick.AddListener(onClickContinue);
        ADBtn.AddComponent<Button>().onClick.AddListener(OnClickAdBtn);
        SureBtn.AddComponent<Button>().onClick.AddListener(ClickSureAdAgain);
        CloseBtn.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);

        // The confirm panel's background is stretched to Screen.width, a pixel count. Its height
        // is left as it is in the prefab.
        Vector2 v2 = bg.GetComponent<RectTransform>().sizeDelta;
        v2.x = Screen.width;
        bg.GetComponent<RectTransform>().sizeDelta = v2;
    }
    public override void ShowVisible(bool visible)
    {
        // Show goes out before the base visibility changes. Event_ChoiceUIState goes out at the
        // end, after the ad handling.
        dispatcher.Dispatch(Show);
        base.ShowVisible(visible);
        if ( visible)
        {
            Canvas canvas  = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
            // The on-screen rectangle of adBg is measured against the canvas tagged CanvasUI and
            // the main camera. The native ad is then placed to cover it.
            Rect rect = Mmo.GuiUtils.GetRectInCanvas(adBg.GetComponent<RectTransform>(), canvas, Camera.main, Mmo.GuiUtils.SpaceType.AndroidScreen);
            ToponAdManager.Instance.ShowNativeAd(EventSource.FailNative, rect);
        }
        else
        {
            // When the screen hides, the native ad is removed and the banner ad is asked to
            // reappear.
            ToponAdManager.Instance.CleanNativeAdView();
            ToponAdManager.Instance.reshowBannerAd();
        }
        dispatcher.Dispatch(Event_ChoiceUIState);
    }
    public void onClickContinue()
    {
        dispatcher.Dispatch(RESTMenu);
    }
    public void OnClickAdBtn()
    {
        dispatcher.Dispatch(ADPLAYMenu);
    }

    // 显示得分
    public void ShowcurNum(int curScore,int HiScore, float num)
    {
        NumText.GetComponent<Text>().text = curScore.ToString() ;
        HiNumText.GetComponent<Text>().text = HiScore.ToString();

        // The value -999 means there is no reward to show, so both reward texts are hidden. Any
        // other value is printed with float.ToString.
        if(num == -999)
        {
            choiceText.SetActive(false);
            choiceHText.SetActive(false);
        }
        else
        {
            choiceText.SetActive(true);
            choiceHText.SetActive(true);
            choiceText.GetComponent<Text>().text = num.ToString();
        }
    }

    /// <summary>
    /// Only uiState == 1 opens the confirm panel and close button; every other value, such as 2,
    /// returns to the main panel.
    /// </summary>
    internal void SetUIState(int uiState)
    {
        if (uiState == 1)
        {
            OverUI.SetActive(false);
            SureUI.SetActive(true);
            CloseBtn.SetActive(true);

        }
        else
        {
            OverUI.SetActive(true);
            SureUI.SetActive(false);
            CloseBtn.SetActive(false);

        }
    }

    private void ClickSureAdAgain()
    {
        // The confirm button just returns to the main panel. Any value other than 1 has that
        // effect, and 2 is used here.
        SetUIState(2);
    }

    private void OnClickCloseBtn()
    {
        dispatcher.Dispatch(Event_OnClickCloseBtn);
    }

    #endregion

}
