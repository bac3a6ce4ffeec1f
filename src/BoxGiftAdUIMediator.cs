/*
 * Runs the red-gift ad popup's behaviour: OnRegister sets up the view, registers it in
 * model.UI_View_Dic and subscribes to its five events, and each handler either drives the view
 * back or dispatches an app-wide event. Closing or finishing an ad hides the view. Giving up
 * counts towards an interstitial ad before it opens the ball. Showing the view asks this mediator
 * to fill it from the model.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class BoxGiftAdUIMediator : EventMediator
{
    [Inject]
    public BoxGiftAdUIView view
    {
        set;
        get;
    }
    [Inject]
    public Model model
    {
        set;
        get;
    }
    public override void OnRegister()
    {
        // The view must be initialised first, because its Init finds the child objects that every
        // later handler and UpdateInfo call rely on.
        view.Init();
        model.UI_View_Dic.Add(UIName.RedGiftAdUI, view);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_OnClickCloseBtn, OnClickCloseBtn);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_OnClickPlayOpenBtn, OnClickPlayOpenBtn);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_CheckOpenState, CheckOpenState);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_OnGiveUpBtn, OnGiveUpBtn);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_CheckAgain, CheckAgain);
    }

    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    private void OnClickCloseBtn()
    {
        view.ShowVisible(false);
    }

    /// <summary>
    /// 放弃红包
    /// </summary>
    private void OnGiveUpBtn()
    {
        view.ShowVisible(false);
        // The give-up counter only advances while game option 1406 is above zero. Once it reaches
        // Box_GiveUp_Controller_Times, an interstitial is tried, but only on iPhone or Android and
        // only when that platform's flag allows it. The counter is reset only when the ad is
        // actually requested. If the flag is off, the count stays at or above the threshold and
        // the ad is tried again on the next give-up. With a threshold of 3, the third give-up
        // shows the ad and resets the count to 0.
        if (GameDefManager.INSTANCE.GetGameOptionInt(1406) > 0)
        {
            GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur++;
            if (GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur >= GameSignalManager.getInstance().Box_GiveUp_Controller_Times)
            {
                Debug.Log("测试————————————————————————————插屏播放");
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (GameSignalManager.getInstance().isCanShow_box_InsertAd_ios)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        ToponAdManager.Instance.ShowInterstitialAd(EventSource.BallClosePacket, false, null, null);
                        GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur = 0;
                    }
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    if (GameSignalManager.getInstance().isCanShow_box_InsertAd_android)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        ToponAdManager.Instance.ShowInterstitialAd(EventSource.BallClosePacket, false, null, null);
                        GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur = 0;
                    }
                }
            }
        }

        // 开球
        dispatcher.Dispatch("UIController_Send_Ball_openBall", 1);
        // 清除随机时间
        model.redGiftToke_StayTime = "";

        // 发送红包领取信息
        dispatcher.Dispatch("Menu_RedGiftReceiveInfoBack");
    }

    /// <summary>
    /// 点击打开按钮
    /// </summary>
    private void OnClickPlayOpenBtn()
    {
        // Only the RemoveBall and StayTime states start a video, each with its own event source.
        // Any other state makes the button do nothing.
        if (model.redGiftState == RedGiftState.RemoveBall)
        {
            // This passes this mediator's GameObject and the method name OpenPlayAdComplete.
            // Nothing in this class calls that method directly.
            ToponAdManager.Instance.ShowVideo(EventSource.BallOpenCleanPacket, gameObject, "OpenPlayAdComplete");
        }
        else if (model.redGiftState == RedGiftState.StayTime)
        {
            ToponAdManager.Instance.ShowVideo(EventSource.BallOpenOnlinePacket, gameObject, "OpenPlayAdComplete");
        }
    }
    /// <summary>
    /// 广告播放完成
    /// </summary>
    private void OpenPlayAdComplete()
    {
        view.ShowVisible(false);
        // 开球
        dispatcher.Dispatch("UIController_Send_Ball_openBall");
    }

    /// <summary>
    /// 检查开启
    /// </summary>
    private void CheckOpenState()
    {
        view.UpdateInfo(true, model);
    }

    /// <summary>
    /// 检查—再次检查开启
    /// </summary>
    private void CheckAgain()
    {
        dispatcher.Dispatch("Menu_CheckAgain_flyRedGift");
    }
}
