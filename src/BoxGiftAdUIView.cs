/*
 * Shows the red-gift popup in two modes, chosen by model.redGiftUI_OpenState. In one mode an ad
 * panel has a pulsing open button and a give-up link that appears after a delay. In the other a
 * collect panel shows the cash amount while three coin sprites fall. Init must run before anything
 * else, since it resolves all child objects and attaches the button handlers. Button clicks and
 * state checks leave only as dispatched event names, which the mediator handles. Repeating Invoke
 * timers drive the button animations and are stopped only through CancelInvoke when the view
 * hides. Update moves the falling coins while their flags are set.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class BoxGiftAdUIView : View
{
    #region event 
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    internal const string Event_OnClickCloseBtn = "Event_OnClickCloseBtn";
    /// <summary>
    /// 点击打开按钮
    /// </summary>
    internal const string Event_OnClickPlayOpenBtn = "Event_OnClickPlayOpenBtn";
    /// <summary>
    /// 检查开启
    /// </summary>
    internal const string Event_CheckOpenState = "Event_CheckOpenState";
    /// <summary>
    /// 放弃红包
    /// </summary>
    internal const string Event_OnGiveUpBtn = "Event_OnGiveUpBtn";
    /// <summary>
    /// 再次检查开启
    /// </summary>
    internal const string Event_CheckAgain = "Event_CheckAgain";

    #endregion
    #region members
    [Inject]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { set; get; }
    [Inject]
    public Model model
    {
        set;
        get;
    }
    /// <summary>
    /// 广告Con
    /// </summary>
    GameObject ADCon;
    /// <summary>
    /// 放弃文本
    /// </summary>
    GameObject GiveUpText;
    /// <summary>
    /// 按钮背景
    /// </summary>
    GameObject BtnBg;
    /// <summary>
    /// 打开手
    /// </summary>
    GameObject OpenHand;
    /// <summary>
    /// 领取Con
    /// </summary>
    GameObject GetCon;
    /// <summary>
    /// 领取BtnBg
    /// </summary>
    GameObject GetBtnBg;
    /// <summary>
    /// 现金文本
    /// </summary>
    GameObject NowCoinText;
    /// <summary>
    /// 说明文本
    /// </summary>
    GameObject NowCoinExplainText;
    /// <summary>
    /// 广告上方
    /// </summary>
    GameObject Adcon_up;
    /// <summary>
    /// These flags are set by CollectAni and cleared by Update once the matching coin object drops
    /// out of range.
    /// </summary>
    bool Adcon_up_isFalling = false;
    /// <summary>
    /// 广告中间
    /// </summary>
    GameObject Adcon_center;
    bool Adcon_center_isFalling = false;
    /// <summary>
    /// 广告下方
    /// </summary>
    GameObject Adcon_down;
    bool Adcon_down_isFalling = false;
    #endregion

    #region methods

    /// <summary>
    /// 初始化
    /// </summary>
    internal void Init()
    {
        // Each Find chain follows the prefab's child names. A renamed child makes Find return
        // null, and the following .gameObject then fails during Init.
        ADCon = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Center").Find("Center").Find("ADCon").gameObject;
        GiveUpText = ADCon.transform.Find("GiveUpText").gameObject;
        BtnBg = ADCon.transform.Find("BtnBg").gameObject;
        OpenHand = ADCon.transform.Find("OpenHand").gameObject;

        GetCon = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Center").Find("Center").Find("GetCon").gameObject;
        GetBtnBg = GetCon.transform.Find("BtnBg").gameObject;

        NowCoinText = GetCon.transform.Find("NowCoinText").gameObject;
        NowCoinExplainText = GetCon.transform.Find("NowCoinExplainText").gameObject;


        Adcon_up = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Up").Find("CoinEffectCoin").Find("Up").gameObject;
        Adcon_center = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Up").Find("CoinEffectCoin").Find("Center").gameObject;
        Adcon_down = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Up").Find("CoinEffectCoin").Find("Down").gameObject;

        // The Button components are added at runtime, so the prefab objects need no Button of
        // their own. Calling Init twice would add a second Button and a second listener to each
        // object.
        GiveUpText.AddComponent<Button>().onClick.AddListener(GiveUpBtn);
        BtnBg.AddComponent<Button>().onClick.AddListener(PlayAdBtn);
        GetBtnBg.AddComponent<Button>().onClick.AddListener(CloseBtn);
    }

    /// <summary>
    /// 更新现金显示
    /// </summary>
    /// <param name="_Model">模型</param>
    private void UpdateNowCoin(Model _Model)
    {
        // Pads the amount to two decimals: 5 becomes "5.00", 5.5 becomes "5.50". Amounts already
        // with two or more decimals stay unchanged; the amount is written with a '.' in every
        // culture.
        string str = _Model.TriangleInfo.redPacketAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        string[] fg = str.Split(new char[] { '.' });
        if (fg.Length == 1)
        {
            str = str + ".00";
        }
        else if (fg[1].Length == 1)
        {
            str = str + "0";
        }
        // The explain text receives moreXWithdrawalAmount as its localisation parameter, while the
        // amount text gets the padded string.
        NowCoinText.GetComponent<Text>().text = str;
        NowCoinExplainText.GetComponent<I18nedText>().SetParams(_Model.TriangleInfo.wallet.moreXWithdrawalAmount);
    }

    public override void ShowVisible(bool visible)
    {
        View levelUIView;
        // When the level-up view is on screen, a request to show is refused. Pending timers are
        // cancelled and Event_CheckAgain is dispatched instead, so the base visibility is left
        // unchanged.
        model.UI_View_Dic.TryGetValue(UIName.LevleUPUI, out levelUIView);
        if(levelUIView.gameObject.activeSelf & visible)
        {
            
            CancelInvoke();
            dispatcher.Dispatch(Event_CheckAgain);
            return;
        }
        base.ShowVisible(visible);
        if (visible)
        {
            // Showing leads to the mediator's CheckOpenState, which calls UpdateInfo(true, model)
            // to choose which panel to display.
            dispatcher.Dispatch(Event_CheckOpenState);
        }
        else
        {
            // Hiding cancels every Invoke on this component: the delayed give-up link and both
            // repeating button animations.
            CancelInvoke();
        }
    }

    /// <summary>
    /// 更新界面信息
    /// </summary>
    /// <param name="bo"></param>
    /// <param name="model"></param>
    internal void UpdateInfo(bool bo , Model model)
    {
        // If bo is false, or the state is neither OpenState nor GetState, nothing on screen
        // changes.
        if (bo)
        {
            if(model.redGiftUI_OpenState == RedGiftState.OpenState)
            {
                ADCon.SetActive(true);
                GetCon.SetActive(false);
                GiveUpText.SetActive(false);
                // 延时2秒显示放弃广告
                Invoke("ShowGiveUpBtn", 2f);
                // 广告按钮动画
                InvokeRepeating("PlayAdConEffect", 0f, 1f);
                // The coin sprites are hidden in the ad mode. Their fall flags are not cleared
                // here, so Update keeps moving any coins that are still falling, even though they
                // are inactive.
                Adcon_up.SetActive(false);
                Adcon_center.SetActive(false);
                Adcon_down.SetActive(false);
            }
            else if(model.redGiftUI_OpenState == RedGiftState.GetState)
            {
                UpdateGetConInfo(model);
            }
        }
    }

    /// <summary>
    /// 延时显示放弃文本
    /// </summary>
    private void ShowGiveUpBtn()
    {
        GiveUpText.SetActive(true);
    }

    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    private void CloseBtn()
    {
        dispatcher.Dispatch(Event_OnClickCloseBtn); 
    }

    /// <summary>
    /// 放弃按钮点击
    /// </summary>
    private void GiveUpBtn()
    {
        dispatcher.Dispatch(Event_OnGiveUpBtn);
    }

    /// <summary>
    /// 广告按钮背景按比播放动画
    /// </summary>
    private void PlayAdConEffect()
    {
        BtnBg.GetComponent<Animation>().Play();
        OpenHand.GetComponent<Animation>().Play();
    }
    /// <summary>
    /// 领取广告按钮背景播放动画
    /// </summary>
    private void PlayGetConEffect()
    {
        GetBtnBg.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// 广告按钮点击
    /// </summary>
    private void PlayAdBtn()
    {
        dispatcher.Dispatch(Event_OnClickPlayOpenBtn);
    }


    #endregion

    #region test
    
    internal void UpdateGetConInfo(Model model)
    {
        // This switches to the collect panel. The collect button's animation repeats every 1.1
        // seconds until the view hides.
        ADCon.SetActive(false);
        GetCon.SetActive(true);
        InvokeRepeating("PlayGetConEffect", 0f, 1.1f);
        // 更新显示金钱
        UpdateNowCoin(model);
        CollectAni();
    }
    private void CollectAni()
    {
        // All three coins restart from the same local height of 667 every time. This lets a second
        // collect replay the effect even if an earlier fall has not finished.
        Adcon_up.transform.localPosition = new Vector3(0, 667, 0);
        Adcon_center.transform.localPosition = new Vector3(0, 667, 0);
        Adcon_down.transform.localPosition = new Vector3(0, 667, 0);

        Adcon_up.SetActive(true);
        Adcon_center.SetActive(true);
        Adcon_down.SetActive(true);

        Adcon_up_isFalling = true;
        Adcon_center_isFalling = true;
        Adcon_down_isFalling = true;
    }
    private void Update()
    {
        // Each coin falls at its own rate of 8, 6 or 7 units per second, scaled by frame time, so
        // the three drift apart. Each one stops and hides on the first frame its local y is below
        // -2500.
        if (Adcon_up_isFalling)
        {
            Adcon_up.transform.Translate(Vector3.down * 8 * Time.deltaTime);

            if(Adcon_up.transform.localPosition.y < -2500)
            {
                Adcon_up_isFalling = false;
                Adcon_up.SetActive(false);
            }
        }
        if (Adcon_center_isFalling)
        {
            Adcon_center.transform.Translate(Vector3.down * 6 * Time.deltaTime);

            if (Adcon_center.transform.localPosition.y < -2500)
            {
                Adcon_center_isFalling = false;
                Adcon_center.SetActive(false);
            }
        }
        if (Adcon_down_isFalling)
        {
            Adcon_down.transform.Translate(Vector3.down * 7 * Time.deltaTime);

            if (Adcon_down.transform.localPosition.y < -2500)
            {
                Adcon_down_isFalling = false;
                Adcon_down.SetActive(false);
            }
        }
    }
    #endregion
}
