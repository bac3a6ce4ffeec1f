/*
 * Mediates the main menu. It binds the menu view's click events to dispatches that open other
 * screens, start or reset the game, and use bomb or random ball props. It also listens on the
 * shared dispatcher for Menu_ events that refresh the view from the model. A prop that has run out
 * is refilled through a rewarded video, whose completion handler adds the configured amount and
 * redraws the count. Each frame Update eases the experience bar toward the model's ratio, and a
 * repeating 20-second Invoke polls for the red gift token until one arrives.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class MenuMediator : EventMediator//  mediator这里需要使用带Event的
{
    [Inject] public MenuView view { get; set; }
    [Inject] public Model model { get; set; }
    [Inject] public GameOptions GameOptions { get; set; }

    /// <summary>
    /// Minimum seconds between fill steps of the exp bar. drainStepInterval is the same limit for
    /// shrinking steps, so the bar empties faster than it fills.
    /// </summary>
    private float fillStepInterval = 0.05f;
    private float drainStepInterval = 0.01f;
    /// <summary>
    /// Time.time of the last bar step, shared by both directions.
    /// </summary>
    private float timeDt;
    /// <summary>
    /// Set when a red gift reply carries data 1, and cleared by the next CheckBoxAdBtnShowTime;
    /// both branches there schedule the same delay.
    /// </summary>
    private bool isFirstCheckRedGift;
    public override void OnRegister()
    {
        //一定要注意，我们定义的View是从strange.extensions.mediation.Impl下面的，一定不要选择错了
        view.dispatcher.AddListener("Event_ResetBombData", ResetBombData);
        view.dispatcher.AddListener("Event_ResetRandomBallData", ResetRandomBallData);
        view.Init();
        view.UpdateCurScore(model.GetScore());
        view.UpdateBestScore(model.GetHighestScore());
        view.UpdateLevelShow(model.GetLevel());
        // Initial bar fill, e.g. 30 exp of 120 gives 0.25; curLevelMaxExp of 0 would give infinity
        // or NaN. Exp past the level's maximum fills the bar.
        float f = (float)(model.GetCurExp() / model.curLevelMaxExp);
        f = Mathf.Clamp(f, 0, 1);
        view.UpdateExpNumSize(f);

        view.dispatcher.AddListener("Click_Start", OnClickStart);
        view.dispatcher.AddListener("Click_ShowOverUI", OnClickShowOverUI);
        view.dispatcher.AddListener("Click_SettingBtn", OnClickSetting);
        view.dispatcher.AddListener("Click_ResetBtn", OnClickResetBtn);
        view.dispatcher.AddListener("Click_ShopBtn", OnClickShowShopUI);
        view.dispatcher.AddListener("Event_Click_BombBtn", OnClickBombBtn);
        view.dispatcher.AddListener("Event_Click_RandomBallBtn", OnClickRandomBallBtn);
        view.dispatcher.AddListener("Event_Click_TurnBtn", OnClickTurnBtn);

        view.dispatcher.AddListener("Event_OnClickBoxAdBtn", OnClickBoxAdBtn);
        view.dispatcher.AddListener("Event_CheckBoxAdBtnShowTime", CheckBoxAdBtnShowTime);
        view.dispatcher.AddListener("Event_OnClickToTriangleUI", OnClickToTriangleUI);
        view.dispatcher.AddListener("Event_OnClickFullLevelIconBtn", OnClickFullLevelIconBtn);


        dispatcher.AddListener("Menu_UpdateLevelShow", UpdateLevelShow);
        dispatcher.AddListener("Menu_UpdateCurScore", UpdateCurScore);
        dispatcher.AddListener("Menu_UpdateBestScore", UpdateBestScore);
        dispatcher.AddListener("Menu_ShowTipsUI", ShowTipsUI);
        dispatcher.AddListener("Menu_ResetBombData", ResetBombData);
        dispatcher.AddListener("Menu_ResetRandomBallData", ResetRandomBallData);

        dispatcher.AddListener("Menu_RedGiftReceiveInfoBack", Menu_RedGiftReceiveInfoBack);
        dispatcher.AddListener("Menu_ResetNowCoinText", Menu_ResetNowCoinText);
        //看完红包领取页面的视频时，刷新检测
        dispatcher.AddListener("Menu_CheckAgain_flyRedGift", CheckBoxAdBtnShowTime);


        dispatcher.AddListener("Menu_ShowKeyBoxIcon", Menu_ShowKeyBoxIcon);
        dispatcher.AddListener("Menu_FlyKeyBoxIcon", Menu_FlyKeyBoxIcon);
        dispatcher.AddListener("Menu_Open_IosRedGift", Menu_Open_IosRedGift);

        // Registering the view in the model's UI table lets other screens, such as the level-up
        // view, look it up and test whether it is active.
        model.UI_View_Dic.Add(UIName.MenuUI, view);

        dispatcher.Dispatch("Meun_Command");

        // Arms the first red gift check; later checks are armed again from
        // Menu_RedGiftReceiveInfoBack.
        CheckBoxAdBtnShowTime();

    }

    void Update()
    {
        // The bar moves at most one step per interval toward the target ratio and is clamped to
        // it, so it never overshoots. Example while filling: at 0.50 with a target of 0.51, one
        // step of 0.02 would reach 0.52 and is cut to 0.51.
        if ((((float)model.GetCurExp() / model.curLevelMaxExp) > view.getExpNumSize()))
        {
            if (Time.time - timeDt > fillStepInterval)
            {
                timeDt = Time.time;
                float f = (float)(model.GetCurExp() / model.curLevelMaxExp);
                f = Mathf.Clamp(f, 0, 1);
                float curDt = view.getExpNumSize() + 0.02f;
                if (curDt > f)
                {
                    curDt = f;
                }
                view.UpdateExpNumSize(curDt);
            }
        }
        else if ((((float)model.GetCurExp() / model.curLevelMaxExp) < view.getExpNumSize()))
        {
            if (Time.time - timeDt > drainStepInterval)
            {
                timeDt = Time.time;
                float f = (float)(model.GetCurExp() / model.curLevelMaxExp);
                f = Mathf.Clamp(f, 0, 1);
                float curDt = view.getExpNumSize() - 0.05f;
                if (curDt < f)
                {
                    curDt = f;
                }
                view.UpdateExpNumSize(curDt);
            }
        }
    }


    public override void OnRemove()
    {
        //需要将我们添加的监听事件取消注册，否则会有重复添加监听事件的情况发生。
        view.dispatcher.RemoveListener("Click_Start", OnClickStart);
        dispatcher.RemoveListener("Menu_UpdateLevelShow", UpdateLevelShow);
        dispatcher.RemoveListener("Menu_UpdateCurScore", UpdateCurScore);
        dispatcher.RemoveListener("Menu_UpdateBestScore", UpdateBestScore);
        dispatcher.RemoveListener("Menu_ShowTipsUI", ShowTipsUI);
        dispatcher.RemoveListener("Menu_ResetBombData", ResetBombData);
        dispatcher.RemoveListener("Menu_ResetRandomBallData", ResetRandomBallData);
        dispatcher.RemoveListener("Menu_RedGiftReceiveInfoBack", Menu_RedGiftReceiveInfoBack);
        dispatcher.RemoveListener("Menu_ResetNowCoinText", Menu_ResetNowCoinText);
        dispatcher.RemoveListener("Menu_CheckAgain_flyRedGift", CheckBoxAdBtnShowTime);
        dispatcher.RemoveListener("Menu_ShowKeyBoxIcon", Menu_ShowKeyBoxIcon);
        dispatcher.RemoveListener("Menu_FlyKeyBoxIcon", Menu_FlyKeyBoxIcon);
        dispatcher.RemoveListener("Menu_Open_IosRedGift", Menu_Open_IosRedGift);

        Debug.Log("Mediator OnRemove");
    }


    void OnClickStart()
    {
        Debug.Log("点下按钮，派发到command处理数据");
        dispatcher.Dispatch("Menu_StartGame", new MessageData(MessageTypeEum.StartGame));
    }
    void OnClickShowOverUI()
    {
        // Hides the menu and clears isGameOverToOverUI before OverUI opens, so that screen is
        // reached from here with the flag false.
        view.ShowVisible(false);

        model.isGameOverToOverUI = false;
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.OverUI, true));


        Debug.Log("隐藏菜单UI，准备打开结束UI");
    }

    void UpdateLevelShow(IEvent evt)
    {
        view.UpdateLevelShow((int)evt.data);
    }
    void OnClickSetting()
    {


    }
    void OnClickResetBtn()
    {
        dispatcher.Dispatch("MainGame_Reset", true);
    }
    void OnClickShowShopUI()
    {
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.ShopUI, true));
        dispatcher.Dispatch("MainGame_ClearBatterNum");
    }

    void UpdateCurScore(IEvent evt)
    {
        view.UpdateCurScore((int)evt.data);
    }
    void UpdateBestScore(IEvent evt)
    {
        view.UpdateBestScore((int)evt.data);
    }

    void OnClickBombBtn()
    {
        // With bombs in stock the command uses one. With none, a rewarded video is shown and
        // OnGetBombComplete is named as the handler on this game object for its completion.
        if (model.GetPropBall_Bomb() > 0)
        {
            dispatcher.Dispatch("Menu_ClickBombBtn");
        }
        else
        {
            ToponAdManager.Instance.ShowVideo(EventSource.GetBombNum, gameObject, "OnGetBombComplete");
        }
    }
    /// <summary>
    /// Called by name from the video request above; it adds GameOptions.Ad_GetBombBallNum bombs and
    /// redraws the counter.
    /// </summary>
    void OnGetBombComplete()
    {
        model.AddPropBall_Bomb(GameOptions.Ad_GetBombBallNum);
        ResetBombData();
    }
    void OnClickRandomBallBtn()
    {
        if (model.GetPropBall_Fuse() > 0)
        {
            dispatcher.Dispatch("Menu_ClickRandomBallBtn");
        }
        else
        {
            ToponAdManager.Instance.ShowVideo(EventSource.GetRandomBallNum, gameObject, "OnGetRandomBallComplete");
        }
    }
    void OnGetRandomBallComplete()
    {
        model.AddPropBall_Fuse(GameOptions.Ad_GetRandomBallNum);
        ResetRandomBallData();
    }

    void OnClickTurnBtn()
    {
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.TurnUI, true));
    }

    void ShowTipsUI(IEvent evt)
    {
        view.ShowTipsUI((bool)evt.data);
        // Hiding the tips redraws both prop counts from the model; evt.data must be a bool or the
        // cast throws.
        if ((bool)evt.data == false)
        {
            ResetBombData();
            ResetRandomBallData();
        }
    }
    void ResetBombData()
    {
        view.UpdateBombNum(model.GetPropBall_Bomb());
    }
    void ResetRandomBallData()
    {
        view.UpdateRandomBallNum(model.GetPropBall_Fuse());
    }
    void OnClickBoxAdBtn()
    {

        // The states are set before the screen opens, so RedGiftAdUI reads them as a stay-time
        // open.
        model.redGiftState = RedGiftState.StayTime;
        model.redGiftUI_OpenState = RedGiftState.OpenState;
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.RedGiftAdUI, true));
    }
    void CheckBoxAdBtnShowTime()
    {
        Debug.Log("__Send request message in 45 seconds red packet message__");
        // CancelInvoke with no arguments cancels every pending Invoke on this behaviour, so
        // repeated calls keep a single 20-second timer instead of stacking them.
        CancelInvoke();
        if (isFirstCheckRedGift == true)
        {
            Invoke("ShowRedGiftAdBtn", 20);
            isFirstCheckRedGift = false;
        }
        else
        {
            Invoke("ShowRedGiftAdBtn", 20);
        }
    }
    void ShowRedGiftAdBtn()
    {
        dispatcher.Dispatch("UIController_GetRedGiftReceiveInfo", RedGiftState.StayTime);
    }

    //显示红包图标
    void Menu_RedGiftReceiveInfoBack(IEvent evt)
    {
        // A non-empty stay-time token shows the red gift button and does not arm the check again.
        // Otherwise the button is hidden and the 20-second check is armed again, so requests
        // repeat until a token arrives. An int 1 in evt.data sets isFirstCheckRedGift.
        if (model.redGiftToke_StayTime != "")
        {
            view.ShowRedGiftAdBtn(true);
        }
        else
        {
            view.ShowRedGiftAdBtn(false);
            if (evt.data != null)
            {
                if ((int)evt.data == 1)
                {
                    isFirstCheckRedGift = true;
                }
            }
            CheckBoxAdBtnShowTime();
        }

    }

    void OnClickToTriangleUI()
    {
        dispatcher.Dispatch("UIController_Send_BallGetMyEat");
    }

    void Menu_ResetNowCoinText()
    {
        view.Menu_ResetNowCoinText(model);
    }

    void OnClickFullLevelIconBtn()
    {
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.FullLevelNowCoinUI, true));
    }
    void Menu_ShowKeyBoxIcon(IEvent evt)
    {

        view.Menu_ShowKeyBoxIcon((bool)evt.data);
    }

    void Menu_FlyKeyBoxIcon()
    {
        // Only a visible key box icon is collected, and hiding it afterwards keeps a second event
        // from adding another key. The fly effect starts at the icon's position.
        if (view.showKeyBoxIcon.activeSelf)
        {

            FlyEffectData flyEffectData = new FlyEffectData(1, view.showKeyBoxIcon.transform.position, "coin", 100, 0.8f);
            flyEffectData.SetImg("KeyBoxUI_7", "MyImg/UI/KeyBoxUI/KeyBoxUI_7");
            dispatcher.Dispatch("TopUI_Command_FlyEffect", flyEffectData);
            view.showKeyBoxIcon.SetActive(false);
            model.AddKeyBoxKeyNum(1);
            // At three or more keys the key box screen opens; for example, collecting the third
            // key opens it. The level counter is reset to 0 either way.
            if (model.GetKeyBoxKeyNum() >= 3)
            {
                dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.KeyBoxUI, true));
            }
            model.SetKeyBoxLevelNumCount(0);
        }
    }
    void Menu_Open_IosRedGift()
    {
        view.RefreshIosBoxButtons();
    }
}
