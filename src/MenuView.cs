/*
 * Builds the main menu's controls on a strangeioc View. Init looks up each child by a fixed
 * hierarchy path and attaches a Button to each clickable one. Each click handler only dispatches
 * one of the string event constants on the injected dispatcher. Code listening for those events
 * calls back into the internal Update and Show methods to push scores, level numbers, item counts,
 * the coin balance and the experience fill into the UI. On iPhone, the box, turn and full-level
 * buttons appear only when GameSignalManager's isIosShowBox flag is set, so every method that
 * toggles them repeats that platform check.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using UnityEngine;
using strange.extensions.signal.impl;

public class MenuView : View
{
    /// <summary>
    /// Each constant is the string passed to dispatcher.Dispatch, and listeners subscribe to the
    /// same string. Changing a value unlinks any listener that spells the string itself instead of
    /// using the constant.
    /// </summary>
    internal const string Event_Click_Start = "Click_Start";

    // 点击跳转的UI界面的事件
    internal const string Event_Click_ShowOverUI = "Click_ShowOverUI";

    //点击 点击设置按钮
    internal const string Event_Click_SettingBtn = "Click_SettingBtn";

    // 点击 重开按钮
    internal const string Event_Click_ResetBtn = "Click_ResetBtn";

    //点击商店按钮
    internal const string Event_Click_ShopBtn = "Click_ShopBtn";

    //点击使用能量道具爆炸
    internal const string Event_Click_BombBtn = "Event_Click_BombBtn";

    //点击使用随机大球道具
    internal const string Event_Click_RandomBallBtn = "Event_Click_RandomBallBtn";

    //点击使用道具转换大球
    internal const string Event_Click_TurnBtn = "Event_Click_TurnBtn";

    //道具用完重置数据
    internal const string Event_ResetBombData = "Event_ResetBombData";

    //道具用完重置数据
    internal const string Event_ResetRandomBallData = "Event_ResetRandomBallData";

    //点击宝箱按钮
    internal const string Event_OnClickBoxAdBtn = "Event_OnClickBoxAdBtn";

    //宝箱秒数刷新
    internal const string Event_CheckBoxAdBtnShowTime = "Event_CheckBoxAdBtnShowTime";

    //点击旋转箭头头到奖励界面触发事件
    internal const string Event_OnClickToTriangleUI = "Event_OnClickToTriangleUI";

    // 点击跳转关卡排行榜
    internal const string Event_OnClickFullLevelIconBtn = "Event_OnClickFullLevelIconBtn";

    /// <summary>
    /// Supplied by strangeioc injection. Init calls ResetBombData, which dispatches through this
    /// property, so it must be set before Init runs.
    /// </summary>
    [Inject]
    public IEventDispatcher dispatcher { get; set; }


    // 菜单界面View

    GameObject ClickStart;
    GameObject ShowNextUI;
    //大于笨笨上一关个数
    GameObject lastLevelInt;
    //大于笨笨下一关个数
    GameObject nextLevelInt;
    //当前分数
    GameObject curScoreInt;
    //设置按钮
    GameObject SettingBtn;

    //重开按钮
    GameObject ResetBtn;

    //最高分数
    GameObject bestScoreInt;

    //商店按钮
    GameObject ShopBtn;

    //经验条
    GameObject ExpProBar;

    //道具按钮1
    GameObject BombBtn;

    //道具按钮2
    GameObject RandomBallBtn;

    //道具按钮3
    GameObject TurnBtn;

    //开始界面手势
    GameObject TipsHand;
    //宝箱按钮
    GameObject BoxBtn;
    //宝箱按钮2
    GameObject BoxIconBtn;
    //宝箱有关动画
    GameObject CircleBtn;

    /// <summary>
    /// Two coin labels, one under BoxIconBtn and one under BoxBtn; Menu_ResetNowCoinText sets both
    /// to the same wallet balance.
    /// </summary>
    GameObject nowCoinText, nowCoinText2;
    //1- 到达本关所有最高点 2.倍领取过钥匙的宝箱按钮关卡限定
    GameObject FullLevelIconBtn;
    //钥匙盒子
    public GameObject showKeyBoxIcon;
    /// <summary>
    /// Flipped each time ShowRedGiftAdBtn shows CircleBtn, so successive showings alternate between
    /// y -250 and y -588. Because it starts true, the first showing flips it to false and uses
    /// -250.
    /// </summary>
    bool isRandompostion2 = true;
    /// <summary>
    /// 初始化
    /// </summary>
    internal void Init()
    {

        // Paths are relative to this view's transform. Find returns null for a missing child, and
        // the following .gameObject access then throws, so renaming a child in the hierarchy stops
        // Init at that line.
        ClickStart = base.gameObject.transform.Find("ScreenAdaption_Menu_Center/Center/StartText").gameObject;
        ShowNextUI = base.gameObject.transform.Find("ScreenAdaption_Menu_Center/Center/ShowOverUIText").gameObject;
        SettingBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_LeftUp/SettingButton").gameObject;
        ResetBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_RightUp/RestartButton").gameObject;
        ShopBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_LeftUp/ShopBtn").gameObject;
        ExpProBar = base.gameObject.transform.Find("ScreenAdaption_Menu_Up/ExpProBar/ExpBarValue").gameObject;
        BombBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_DownRight/BombBtn").gameObject;
        RandomBallBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_DownLeft/RandomBallBtn").gameObject;
        TurnBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_DownRight/TurnBtn").gameObject;
        TipsHand = base.gameObject.transform.Find("ScreenAdaption_Menu_Center/Center/TipsHand").gameObject;
        BoxBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_DownLeft/BoxBtn").gameObject;
        BoxIconBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_LeftUpBox/BoxIconBtn").gameObject;
        CircleBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_Center/CircleCon/CircleBtn").gameObject;
        nowCoinText = BoxIconBtn.transform.Find("NowCoinText").gameObject;
        nowCoinText2 = BoxBtn.transform.Find("NowCoinText").gameObject;
        FullLevelIconBtn = base.gameObject.transform.Find("ScreenAdaption_Menu_LeftUPFull/FullLevelIconBtn").gameObject;
        showKeyBoxIcon = base.gameObject.transform.Find("ScreenAdaption_Menu_Down/KeyBoxKey").gameObject;
        // Each call adds a Button component and a listener, so Init should run only once per view.
        ClickStart.AddComponent<Button>().onClick.AddListener(OnClick);
        ShowNextUI.AddComponent<Button>().onClick.AddListener(OnClickshowNextUI);
        SettingBtn.AddComponent<Button>().onClick.AddListener(OnClickSetUI);
        ResetBtn.AddComponent<Button>().onClick.AddListener(OnClickResetUI);
        ShopBtn.AddComponent<Button>().onClick.AddListener(OnClickShopBtn);
        BombBtn.AddComponent<Button>().onClick.AddListener(OnClickBombBtn);
        RandomBallBtn.AddComponent<Button>().onClick.AddListener(OnClickRandomBtn);
        TurnBtn.AddComponent<Button>().onClick.AddListener(OnClickTurnBtn);
        BoxBtn.AddComponent<Button>().onClick.AddListener(OnClickBoxBtn);
        // BoxBtn and BoxIconBtn share OnClickBoxBtn, so both raise Event_OnClickToTriangleUI.
        BoxIconBtn.AddComponent<Button>().onClick.AddListener(OnClickBoxBtn);
        FullLevelIconBtn.AddComponent<Button>().onClick.AddListener(OnClickFullLevelIcon);
        CircleBtn.AddComponent<Button>().onClick.AddListener(OnClickBoxAdBtn);

        // The hand hint animates from the start; ShowTipsUI later shows or hides the object.
        TipsHand.GetComponent<Animation>().Play();

        // Dispatched during Init so that listeners can reset the bomb and random-ball item state
        // while the menu is built.
        ResetBombData();
        // On iPhone with isIosShowBox off, hides the box-related buttons and TurnBtn. The later
        // show methods check the same condition, so they leave these buttons hidden.
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer && (!GameSignalManager.getInstance().isIosShowBox))
        {
            BoxBtn.SetActive(false);
            BoxIconBtn.SetActive(false);
            CircleBtn.SetActive(false);
            FullLevelIconBtn.SetActive(false);
            TurnBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Raises the bomb reset first, then the random-ball reset.
    /// </summary>
    void ResetBombData()
    {
        dispatcher.Dispatch(Event_ResetBombData);
        dispatcher.Dispatch(Event_ResetRandomBallData);
    }
    void OnClick()
    {
        dispatcher.Dispatch(Event_Click_Start);

    }

    void OnClickshowNextUI()
    {
        Debug.Log("点击了跳转结束界面的UI");
        dispatcher.Dispatch(Event_Click_ShowOverUI);
    }


    /// <summary>
    /// Looks up both level labels on first use, then shows lastnum and lastnum + 1 and scales each
    /// by its digit count. For example, lastnum 999 gives "999" at scale 1.0 and "1000" at scale
    /// 0.9.
    /// </summary>
    internal void UpdateLevelShow(int lastnum)
    {
        if (lastLevelInt == null)
        {
            lastLevelInt = base.gameObject.transform.Find("ScreenAdaption_Menu_Up/LastLevel/LastLevelText").gameObject;
        }
        if (nextLevelInt == null)
        {
            nextLevelInt = base.gameObject.transform.Find("ScreenAdaption_Menu_Up/NextLevel/NextLevelText").gameObject;
        }
        lastLevelInt.GetComponent<Text>().text = lastnum.ToString();
        nextLevelInt.GetComponent<Text>().text = (lastnum + 1).ToString();
        ShowScale(lastnum.ToString(), lastLevelInt);
        ShowScale((lastnum + 1).ToString(), nextLevelInt);
    }

    void OnClickSetUI()
    {
        dispatcher.Dispatch(Event_Click_SettingBtn);
    }
    void OnClickResetUI()
    {
        dispatcher.Dispatch(Event_Click_ResetBtn);
    }
    /// <summary>
    /// Looked up on first use like the level labels; Util.NumToString formats the number.
    /// </summary>
    internal void UpdateCurScore(int mynum)
    {
        if (curScoreInt == null)
        {
            curScoreInt = base.gameObject.transform.Find("ScreenAdaption_Menu_Up/CurScore/CurScoreText").gameObject;
        }
        curScoreInt.GetComponent<Text>().text = Util.NumToString(mynum);
    }
    internal void UpdateBestScore(int bestnum)
    {
        if (bestScoreInt == null)
        {
            bestScoreInt = base.gameObject.transform.Find("ScreenAdaption_Menu_Up/BestScore/BestScoreText").gameObject;
        }
        bestScoreInt.GetComponent<Text>().text = Util.NumToString(bestnum);
    }
    void OnClickShopBtn()
    {
        dispatcher.Dispatch(Event_Click_ShopBtn);
    }
    /// <summary>
    /// Sets the experience bar through the Image's fillAmount, which Unity UI clamps to 0..1 on
    /// assignment, so a score of 1.3 shows a full bar.
    /// </summary>
    internal void UpdateExpNumSize(float score)
    {
        Mathf.Clamp(score, 0, 1);
        ExpProBar.GetComponent<Image>().fillAmount = score;
    }
    /// <summary>
    /// Returns the fill value as stored by the Image, which is always in 0..1.
    /// </summary>
    internal float getExpNumSize()
    {
        return ExpProBar.GetComponent<Image>().fillAmount;
    }
    void OnClickBombBtn()
    {
        dispatcher.Dispatch(Event_Click_BombBtn);
    }

    void OnClickRandomBtn()
    {
        dispatcher.Dispatch(Event_Click_RandomBallBtn);
    }

    void OnClickTurnBtn()
    {
        dispatcher.Dispatch(Event_Click_TurnBtn);
    }

    /// <summary>
    /// CircleBtn is hidden between the two dispatches, so listeners of Event_CheckBoxAdBtnShowTime
    /// already see it inactive. It reappears only through ShowRedGiftAdBtn(true).
    /// </summary>
    void OnClickBoxAdBtn()
    {
        dispatcher.Dispatch(Event_OnClickBoxAdBtn);
        CircleBtn.SetActive(false);
        dispatcher.Dispatch(Event_CheckBoxAdBtnShowTime);
    }

    /// <summary>
    /// With true, shows the hand hint, BoxBtn, TurnBtn and FullLevelIconBtn, and hides the two item
    /// buttons and BoxIconBtn; false reverses each of these. The box-related buttons change only
    /// off iPhone, or on iPhone with isIosShowBox set; otherwise they keep the state Init gave
    /// them.
    /// </summary>
    internal void ShowTipsUI(bool isshow)
    {
        TipsHand.SetActive(isshow);
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox)
        {
            BoxBtn.SetActive(isshow);
        }
        else if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer)
        {
            BoxBtn.SetActive(isshow);
        }
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox)
        {
            TurnBtn.SetActive(isshow);
        }
        else if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer)
        {
            TurnBtn.SetActive(isshow);
        }

        RandomBallBtn.SetActive(!isshow);
        BombBtn.SetActive(!isshow);
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox)
        {
            BoxIconBtn.SetActive(!isshow);
            FullLevelIconBtn.SetActive(isshow);
        }
        else if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer)
        {
            BoxIconBtn.SetActive(!isshow);
            FullLevelIconBtn.SetActive(isshow);
        }
    }

    /// <summary>
    /// A positive count shows the count badge as "X" plus the number, so 3 gives "X3". Zero or a
    /// negative count hides that badge and shows the ad badge instead.
    /// </summary>
    internal void UpdateBombNum(int num)
    {
        if (num > 0)
        {
            BombBtn.transform.Find("BombBtnTipsBg").gameObject.SetActive(true);
            BombBtn.transform.Find("BombBtnTipsAd").gameObject.SetActive(false);
            BombBtn.transform.Find("BombBtnTipsBg/BombBtnTipsText").GetComponent<Text>().text = "X" + num;
        }
        else
        {
            BombBtn.transform.Find("BombBtnTipsBg").gameObject.SetActive(false);
            BombBtn.transform.Find("BombBtnTipsAd").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Same badge logic as UpdateBombNum, applied to the random-ball button's children.
    /// </summary>
    internal void UpdateRandomBallNum(int num)
    {
        if (num > 0)
        {
            RandomBallBtn.transform.Find("RandomBallTipsBg").gameObject.SetActive(true);
            RandomBallBtn.transform.Find("RandomBallTipsAd").gameObject.SetActive(false);
            RandomBallBtn.transform.Find("RandomBallTipsBg/RandomBallTipsText").GetComponent<Text>().text = "X" + num;
        }
        else
        {
            RandomBallBtn.transform.Find("RandomBallTipsBg").gameObject.SetActive(false);
            RandomBallBtn.transform.Find("RandomBallTipsAd").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// With true, acts only if CircleBtn is inactive. It flips isRandompostion2 and moves
    /// CircleBtn's parent with the matching path clip, then activates the button under the platform
    /// rule and plays both animations. If the button is already active, nothing restarts. With
    /// false, the button is always hidden.
    /// </summary>
    internal void ShowRedGiftAdBtn(bool IsOpenRedPoint)
    {
        if (IsOpenRedPoint)
        {
            if (!CircleBtn.activeSelf)
            {
                isRandompostion2 = !isRandompostion2;
                // Vector3 is a struct, so the edited copy takes effect only when it is assigned
                // back to localPosition.
                Vector3 pos2 = CircleBtn.transform.parent.localPosition;
                if (isRandompostion2)
                {
                    pos2.y = -588;
                    // Setting Animation.clip before calling Play makes the parameterless Play run
                    // this path clip.
                    CircleBtn.GetComponent<Animation>().clip = CircleBtn.GetComponent<Animation>().GetClip("BoxIconPath");
                }
                else
                {
                    pos2.y = -250;
                    CircleBtn.GetComponent<Animation>().clip = CircleBtn.GetComponent<Animation>().GetClip("BoxIconUpPath");
                }
                CircleBtn.transform.parent.localPosition = pos2;
                if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox)
                {
                    CircleBtn.SetActive(true);
                }
                else if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer)
                {
                    CircleBtn.SetActive(true);
                }
                CircleBtn.transform.Find("ArmatureCircle").GetComponent<DragonBones.UnityArmatureComponent>().armature.animation.Play("newAnimation", -1);
                CircleBtn.GetComponent<Animation>().Play();
            }
        }
        else
        {
            CircleBtn.SetActive(false);
        }
    }

    void OnClickBoxBtn()
    {
        dispatcher.Dispatch(Event_OnClickToTriangleUI);
    }

    /// <summary>
    /// Writes model.myEat.wallet.balance to both coin labels and makes them visible. The model,
    /// myEat and wallet must all be non-null.
    /// </summary>
    internal void Menu_ResetNowCoinText(Model model)
    {
        nowCoinText.SetActive(true);
        nowCoinText2.SetActive(true);
        nowCoinText.GetComponent<Text>().text = model.myEat.wallet.balance.ToString();
        nowCoinText2.GetComponent<Text>().text = model.myEat.wallet.balance.ToString() ;
    }

    /// <summary>
    /// 处理显示缩放比例
    /// </summary>
    void ShowScale(string value, GameObject go)
    {
        // Shrinks longer labels by character count: up to 3 stays at 1.0, 4 gives 0.9, 5 gives
        // 0.7, and 6 or more gives 0.6. Only x and y change. For example, "12345" has length 5 and
        // gets scale 0.7.
        int length = value.Length;
        if (length <= 3)
        {
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1);
        }
        else if (length == 4)
        {
            go.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        }
        else if (length == 5)
        {
            go.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        }
        else
        {
            go.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        }
    }

    void OnClickFullLevelIcon()
    {
        dispatcher.Dispatch(Event_OnClickFullLevelIconBtn);
    }

    internal void Menu_ShowKeyBoxIcon(bool isShow)
    {
        showKeyBoxIcon.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Applies only on iPhone with isIosShowBox set, and derives the box-related visibility from
    /// RandomBallBtn. When the item buttons are showing, BoxIconBtn shows and the other three hide,
    /// which matches ShowTipsUI(false). On every other platform, nothing changes.
    /// </summary>
    internal void RefreshIosBoxButtons()
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox)
        {
            BoxBtn.SetActive(!RandomBallBtn.activeSelf);
            BoxIconBtn.SetActive(RandomBallBtn.activeSelf);
            FullLevelIconBtn.SetActive(!RandomBallBtn.activeSelf);
            TurnBtn.SetActive(!RandomBallBtn.activeSelf);
        }
    }

}
