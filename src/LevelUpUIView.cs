/*
 * Drives the level-up panel's visuals and ads. init caches child objects under the centered
 * viewport and wires the close button, and ShowVisible starts or stops the native ad and the
 * particle effect. The view talks to its mediator only through the injected dispatcher, using the
 * three string events declared here, so showing the panel asks the mediator to fill in the level
 * text and hide the red gift screen. After a close click it decides whether the banner ad may come
 * back, based on which other screens are active.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;
using Mmo;

public class LevelUpUIView : View
{
    [Inject] public IEventDispatcher dispatcher { get; set; }
    [Inject] public Model model { get; set; }


    internal const string BackToMenu = "BackToMenu";
    internal const string Event_ReSetLevelTipsText = "Event_ReSetLevelTipsText";
    internal const string Event_Check_Level_Box_Con_Visible = "Event_Check_Level_Box_Con_Visible";

    GameObject effect;
    GameObject closeBtn;
    GameObject nameBg;
    GameObject levelTipsText;
    GameObject adBg;
    internal void init()
    {
        closeBtn = gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("closeBtn").gameObject;
        effect = gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("effect").gameObject;
        nameBg = gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("LevelUpUINameBg").gameObject;
        levelTipsText = gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("LevelTipsText").gameObject;
        adBg = gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("adBg").gameObject;

        // The Button is added at runtime, so the close object needs no Button in the prefab; its
        // click goes to onClickContinue.
        closeBtn.AddComponent<Button>().onClick.AddListener(onClickContinue);


        // Widens the name strip to the screen's pixel width and keeps its height.
        Vector2 tempSizeDelta = nameBg.GetComponent<RectTransform>().sizeDelta;
        tempSizeDelta.x = Screen.width;
        nameBg.GetComponent<RectTransform>().sizeDelta = tempSizeDelta;
    }
    void Update()
    {

    }
    public override void ShowVisible(bool a)
    {
        base.ShowVisible(a);
        if (a == true)
        {
            Canvas canvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
            // The native ad is placed over adBg's area, converted into the space that GuiUtils
            // calls AndroidScreen.
            Rect rectInCanvas = GuiUtils.GetRectInCanvas(adBg.GetComponent<RectTransform>(), canvas, Camera.main, GuiUtils.SpaceType.AndroidScreen);
            ToponAdManager.Instance.ShowNativeAd(EventSource.SuccNative, rectInCanvas);

            effect.GetComponent<ParticleSystem>().Play();

            dispatcher.Dispatch(Event_ReSetLevelTipsText);
            ToponAdManager.Instance.hideBannerAd();
            dispatcher.Dispatch(Event_Check_Level_Box_Con_Visible);
        }
        else
        {
            ToponAdManager.Instance.CleanNativeAdView();
            effect.GetComponent<ParticleSystem>().Stop();
        }
    }

    public void onClickContinue()
    {
        // The mediator hides this panel and moves to the menu first, so checkBackToMenu sees the
        // screen state left after that.
        dispatcher.Dispatch(BackToMenu);
        checkBackToMenu();
    }

    internal void ReSetLevelTipsText(Model _model)
    {
        // For example, level 7 shows as Lv.7.
        levelTipsText.GetComponent<Text>().text = "Lv." + _model.GetLevel().ToString();
    }

    void checkBackToMenu()
    {
        // The banner comes back only if none of TurnUI, ShopUI and OverUI is registered and
        // active, and the BoxGiftUI child of the CanvasUI object is inactive; any one of them
        // keeps it hidden.
        bool needShowBanner = true;
        View outView;
        model.UI_View_Dic.TryGetValue(UIName.TurnUI, out outView);
        if (outView)
        {
            if (outView.gameObject.activeSelf)
            {
                needShowBanner = false;
            }
        }
        model.UI_View_Dic.TryGetValue(UIName.ShopUI, out outView);
        if (outView)
        {
            if (outView.gameObject.activeSelf)
            {
                needShowBanner = false;
            }
        }

        model.UI_View_Dic.TryGetValue(UIName.OverUI, out outView);
        if (outView)
        {
            if (outView.gameObject.activeSelf)
            {
                needShowBanner = false;
            }
        }
        if (GameObject.FindGameObjectWithTag("CanvasUI").gameObject.transform.Find("BoxGiftUI").gameObject.activeSelf)
        {
            needShowBanner = false;
        }
        if (needShowBanner)
        {
            ToponAdManager.Instance.reshowBannerAd();
        }

    }
}
