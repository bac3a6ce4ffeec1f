/*
 * Drives the spin-wheel screen. On registration it sets up the view, records it in the model's UI
 * dictionary, and subscribes handlers to the view's events. A draw either runs at once (free) or
 * after a rewarded video (ad). It picks a weighted result and starts the wheel animation, and the
 * completion event then grants the prize, plays a fly effect and advances the gift-box and spin
 * counters. mPreDrawType and mPreTurnResultId carry the draw's state to TurnComplete.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class TurnUIMediator : EventMediator
{
    [Inject]
    public TurnUIView view { get; set; }
    [Inject]
    public Model model { get; set; }
    [Inject]
    public GameDefManager GameDefManager { get; set; }
    [Inject]
    public GameOptions GameOptions { get; set; }

    public override void OnRegister()
    {
        view.Init();

        view.InitTurnValueItems();
        view.SetGiftBoxImg(model.GetTurnGiftBoxYetTimes());


        model.UI_View_Dic.Add(UIName.TurnUI, view);

        view.dispatcher.AddListener("Event_OnClickDrawBtn", OnClickDrawBtn);
        view.dispatcher.AddListener("Event_TurnComplete", TurnComplete);
        view.dispatcher.AddListener("Event_OnClickGiftBtn", OnClickGiftBtn);

        view.dispatcher.AddListener("Event_CheckTurnTimes", CheckTurnTimes);
        view.dispatcher.AddListener("Event_CheckTurnAdBtnState", CheckTurnAdBtnState);

        view.dispatcher.AddListener("Event_CloseTurnUI", closeTurnUI);
    }

    private void closeTurnUI()
    {
        view.ShowVisible(false);
    }

    private string mPreDrawType;
    private void OnClickDrawBtn(IEvent data)
    {
        mPreDrawType = data.data as string;

        if ((data.data as string) == "free")
        {
            OnClickDrawBtnAdSucc();
        }
        else if ((data.data as string) == "ad")
        {
            // The success handler is passed by name with this mediator's gameObject. mPreDrawType
            // stays "ad", so TurnComplete will not record a free-spin time.
            ToponAdManager.Instance.ShowVideo(EventSource.TurningDraw, gameObject, "OnClickDrawBtnAdSucc");
        }
    }
    private void OnClickDrawBtnAdSucc()
    {
        // Cumulative weight pick over ids 1 to 6. For example, with weights 30 and 20 and val 45:
        // id 1 gives num 30, and 45 is not below it; id 2 gives num 50, and 45 < 50 selects id 2.
        int val = UnityEngine.Random.Range(0, 100);
        int num = 0;
        int preTurnResultId = 0;
        for (int i = 0; i < 6; i++)
        {
            if (val >= num)
            {
                TurnTableDef data = GameDefManager.GetTurnItemValueById(i + 1);
                num += data.Weight;
                if (val < num)
                {
                    preTurnResultId = i + 1;
                    break;
                }
            }
        }

        // A type-4 result is rerolled recursively, so the wheel never stops on a type-4 item.
        if (GameDefManager.GetTurnItemValueById(preTurnResultId).Type == 4)
        {//钥匙
            OnClickDrawBtnAdSucc();
            return;
        }
        mPreTurnResultId = preTurnResultId;
        view.PlayAnimationTurn(preTurnResultId);
    }

    private int mPreTurnResultId;
    private void TurnComplete()
    {
        // Only free draws stamp the time that CheckTurnAdBtnState passes to the view for the ad
        // button.
        if(mPreDrawType== "free")
        {
            model.SetTurnLastFreeTurnTime((int)Util.GetTimeStamp());
            CheckTurnAdBtnState();
        }
            

        Debug.Log("转盘完成，得到id:" + mPreTurnResultId);

        // Prize type and amount come from the table row of the landed id.
        AddRewardResultByType(GameDefManager.GetTurnItemValueById(mPreTurnResultId).Type, (int)GameDefManager.GetTurnItemValueById(mPreTurnResultId).Number);

        FlyEffectData data = new FlyEffectData((int)GameDefManager.GetTurnItemValueById(mPreTurnResultId).Number, view.GetTurnItemPos(mPreTurnResultId), "coin");
        data.SetImg(GameDefManager.GetTurnItemValueById(mPreTurnResultId).ShowImg, "MyImg/UI/TurnUI/"+ GameDefManager.GetTurnItemValueById(mPreTurnResultId).ShowImg);
        dispatcher.Dispatch("TopUI_Command_FlyEffect", data);


        // Gift-box progress grows by one per completed spin until OnClickGiftBtn resets it to 0.
        model.AddTurnGiftBoxYetTimes(1);
        view.SetGiftBoxImg(model.GetTurnGiftBoxYetTimes());

        model.AddTurnYetTimes(1);
        CheckTurnTimes();
    }

    private void OnClickGiftBtn()
    {
        AddRewardResultByType(GameOptions.Turn_GiftBoxType, GameOptions.Turn_GiftBoxNum);

        FlyEffectData data = new FlyEffectData(GameOptions.Turn_GiftBoxNum, view.GetGiftBoxPos(), "null");
        // imgName stays empty when the gift-box type is not 1, 2 or 3.
        string imgName = "";
        if(GameOptions.Turn_GiftBoxType == 1)
            imgName = "TurnUI_ColorBall";
        else if(GameOptions.Turn_GiftBoxType == 2)
            imgName = "TurnUI_Bomb";
        else if(GameOptions.Turn_GiftBoxType == 3)
            imgName = "TurnUI_Coin";

        data.SetImg(imgName, "MyImg/UI/TurnUI/"+imgName);
        dispatcher.Dispatch("TopUI_Command_FlyEffect", data);

        model.SetTurnGiftBoxYetTimes(0);
        view.SetGiftBoxImg(model.GetTurnGiftBoxYetTimes());
    }

    /// <summary>
    /// Types 1, 2 and 3 add fuse balls, bombs and coins respectively; any other type grants
    /// nothing.
    /// </summary>
    private void AddRewardResultByType(int giftType, int num)
    {

        /// 类型1：火花 类型2：炸弹 类型3：金币
        if (giftType == 1)
            model.AddPropBall_Fuse(num);
        else if(giftType == 2)
            model.AddPropBall_Bomb(num);
        else if (giftType == 3)
            model.AddCoin(num);
    }

    private void CheckTurnTimes()
    {
        view.SetYetTimesTxt(model.GetTurnYetTimes());
    }

    private void CheckTurnAdBtnState()
    {
        view.SetBtnAdState(model.GetTurnLastFreeTurnTime());
    }

}
