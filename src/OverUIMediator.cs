/*
 * Mediates the game-over screen. OnRegister initializes the view and subscribes handlers to its
 * string events. It then registers the view in model.UI_View_Dic under UIName.OverUI and
 * dispatches "OverUI_Command". Back, close, restart and ad completion all hide the view and
 * request MenuUI, and restart and ad completion each dispatch their own follow-up event.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// 结束界面的 Mediator
/// </summary>
public class OverUIMediator : EventMediator
{
    [Inject] public OverUIView view { get; set; }
    [Inject] public Model model { get; set; }
    public override void OnRegister()
    {
        //初始化界面
        view.init();

        view.dispatcher.AddListener("BackToMenu", OnBackToMenu);
        view.dispatcher.AddListener("ADPLAYMenu", ADPLAYMenu);
        view.dispatcher.AddListener("RESTMenu", RESTMenu);
        view.dispatcher.AddListener("Show", ShowMy);
        view.dispatcher.AddListener("Event_OnClickCloseBtn", OnClickCloseBtn);
        view.dispatcher.AddListener("Event_ChoiceUIState", Event_ChoiceUIState);
        // Dictionary.Add throws on a duplicate key, so a second registration under UIName.OverUI
        // fails here.
        model.UI_View_Dic.Add(UIName.OverUI, view);

        dispatcher.Dispatch("OverUI_Command");
    }

    public override void OnRemove()
    {
        view.dispatcher.RemoveListener("BackToMenu", OnBackToMenu);
        Debug.Log("Mediator OnRemove");
    }
    void ShowMy()
    {
        //结束界面显示的
        if (model.myEat != null && model.myEat.wallet != null)
        {
            // The third value is the wallet's moreXWithdrawalAmount, or -999 when myEat or wallet
            // is null.
            view.ShowcurNum(model.GetScore(""), model.GetHighestScore(""), (float)model.myEat.wallet.moreXWithdrawalAmount);
        }
        else
        {
            view.ShowcurNum(model.GetScore(""), model.GetHighestScore(""), -999);
        }
    }

    void OnBackToMenu()
    {
        view.ShowVisible(false);
        dispatcher.Dispatch("OverUI_OverToOtherScreen", new UICommandData(UIName.MenuUI, true));
    }
    void ADPLAYMenu()
    {
        // This gameObject and the name "AdPlayerComplete" are passed to the ad call as the
        // completion target; the private method below has that name.
        ToponAdManager.Instance.ShowVideo(EventSource.ContinueGame, gameObject, "AdPlayerComplete");
    }
    //重新开始
    void RESTMenu()
    {
        // The screen returns to the menu before the restart event is dispatched; AdPlayerComplete
        // uses the same order with its continue event.
        OnBackToMenu();
        dispatcher.Dispatch("OverUI_RestGame");
    }
    private void AdPlayerComplete()
    {
        OnBackToMenu();
        dispatcher.Dispatch("OverUI_ContinueGame");
    }
    void OnClickCloseBtn()
    {
        OnBackToMenu();
    }

    //显示方式
    void Event_ChoiceUIState()
    {
        //游戏结束的退出
        if (model.isGameOverToOverUI)
        {
            view.SetUIState(2);
        }
        else
        {
            view.SetUIState(1);
        }
    }

}
