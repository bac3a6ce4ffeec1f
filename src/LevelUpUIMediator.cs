/*
 * Mediates the level-up screen. On registration it prepares the view, subscribes to the view's
 * three events, stores the view in the model's shared UI table under LevleUPUI, and dispatches
 * LevelUpUI_Command. Closing the screen hides it and the red gift ad screen and moves to the menu.
 * Above a configured level it also counts these returns and shows an interstitial ad once a
 * threshold is reached. When the view is shown, it asks back through events to refresh the level
 * text and to hide the red gift screen.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class LevelUpUIMediator : EventMediator//  mediator这里需要使用带Event的
{
    [Inject] public LevelUpUIView view { get; set; }
    [Inject] public Model model { get; set; }

    public override void OnRegister()
    {
        // init finds the child objects that ShowVisible and ReSetLevelTipsText use, so it must run
        // before the view can be shown.
        view.init();
        view.dispatcher.AddListener(LevelUpUIView.BackToMenu, OnClickBackMenu);
        view.dispatcher.AddListener(LevelUpUIView.Event_ReSetLevelTipsText, ReSetLevelTipsText);
        view.dispatcher.AddListener(LevelUpUIView.Event_Check_Level_Box_Con_Visible, Check_Level_Box_Con_Visible);
        model.UI_View_Dic.Add(UIName.LevleUPUI, view);

        dispatcher.Dispatch("LevelUpUI_Command");
    }

    public override void OnRemove()
    {
        //需要将我们添加的监听事件取消注册，否则会有重复添加监听事件的情况发生。
        view.dispatcher.RemoveListener(LevelUpUIView.BackToMenu, OnClickBackMenu);
        Debug.Log("Mediator OnRemove");
    }
    void OnClickBackMenu()
    {
        view.ShowVisible(false);

        hideRedGiftAdUI();
        dispatcher.Dispatch("LevelUpUI_LevelUpToOtherScreen", new UICommandData(UIName.MenuUI, true));
        // Counting starts only above the level stored as game option 1405. Example with a
        // threshold of 3: the third counted return reaches 3, shows the ad and resets the counter
        // to 0. When the platform flag is off, the counter is not reset and keeps rising, so each
        // later return tries again.
        if (model.GetLevel() > GameDefManager.INSTANCE.GetGameOptionInt(1405))
        {
            GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur++;
            if (GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur >= GameSignalManager.getInstance().Level_Insert_Controller_Times)
            {
                Debug.Log("测试————————————————————————————插屏播放");
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios == true)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        ToponAdManager.Instance.ShowInterstitialAd(EventSource.PlayLvUpAD);
                        GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur = 0;
                    }
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    if (GameSignalManager.getInstance().isCanShow_Level_InsertAd_android)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        ToponAdManager.Instance.ShowInterstitialAd(EventSource.PlayLvUpAD);
                        GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur = 0;
                    }
                }

            }
        }
    }

    void hideRedGiftAdUI()
    {
        View outView;
        model.UI_View_Dic.TryGetValue(UIName.RedGiftAdUI, out outView);
        // TryGetValue leaves outView null when no red gift view is registered, and Unity's Object
        // truth test is false for null or destroyed objects, so this check skips both.
        if (outView)
        {
            if (outView.gameObject.activeSelf)
            {
                outView.ShowVisible(false);
            }
        }
    }
    void ReSetLevelTipsText()
    {
        view.ReSetLevelTipsText(model);
    }

    void Check_Level_Box_Con_Visible()
    {
        hideRedGiftAdUI();
        dispatcher.Dispatch("Check_Level_Box_Con_Visible");
    }
}
