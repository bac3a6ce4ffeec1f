/*
 * Links the withdrawal panel view to the shared Model and the global dispatcher. On registration
 * it initialises the view, stores it in the model's view table and listens for each view event.
 * Those events become model reads, such as the balance check and the order fields, or global
 * requests such as history or sending an order. Answers to those requests (order success, info
 * error, history list) come back on the global dispatcher and are passed on to the view's methods.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Tower;

public class BoxTxUIMediator : EventMediator
{
    [Inject]
    public BoxTxUIView view { get; set; }

    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.Init();

        model.UI_View_Dic.Add(UIName.TriangleUI, view);

        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickCloseBtn, OnClickCloseBtn);
        view.dispatcher.AddListener(BoxTxUIView.Event_ResetInfo, ResetInfo);
        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickHistoryBtn, OnClickHistoryBtn);
        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickGetNowCoinBtn, OnClickGetNowCoinBtn);

        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickLookUserRule, OnClickLookUserRule);
        view.dispatcher.AddListener(BoxTxUIView.Event_OnClickSendOrderBtn, Event_OnClickSendOrderBtn);
        dispatcher.AddListener("UIController_Triangle_GetNowCoinBackSuccToTriangleUI", GetNowCoinBackSuccToTriangleUI);
        dispatcher.AddListener("UIController_Triangle_GetNowCoinBackInfoError", GetNowCoinBackInfoError);
        dispatcher.AddListener("UIController_Triangle_GetTriangleHistoryBack_ToView", GetHistoryCoinBackSuccToTriangleUI); 
        
    }

    private void OnClickCloseBtn()
    {
        view.ShowVisible(false);
    }
    private void ResetInfo()
    {
        view.SetTriangleValue(model.myEat);
        
    }

    private void OnClickHistoryBtn()
    {
        dispatcher.Dispatch("UIController_Triangle_GetTriangleHistory"); 
    }

    private void OnClickGetNowCoinBtn()
    {

        // The balance is compared against the option at the view's choiceNumInt. SetTriangleValue
        // resets that index to 0 on each refresh, so with no click the first option is checked. A
        // lower balance shows a tip and the info form stays closed.
        if (model.myEat.wallet.balance < model.myEat.wallet.withdrawalOpts[view.choiceNumInt].amount)
        {
            view.DoTips("TopUI_TipsNoNowCoin");
            return;
        }
        view.OnSureClickGetNowCoin(model);
    }
    private void OnClickLookUserRule()
    {
       
        Application.OpenURL("http://cdn.game-notice.example/seaport/notice/notice.html");
    }

    private void Event_OnClickSendOrderBtn()
    {
        // The amount comes from the chosen option, and the three form fields are taken as typed.
        // The view raises this event only after they are non-empty and the phone text has at least
        // 11 characters.
        var param = new CsBallWithdrawal()
        {
            amount = model.myEat.wallet.withdrawalOpts[view.choiceNumInt].amount,
            alipayAccount = view.alipayAccountInput.GetComponent<InputField>().text,
            realName = view.nameInput.GetComponent<InputField>().text,
            mobilePhone = view.phoneNumInput.GetComponent<InputField>().text
           
        };
        dispatcher.Dispatch("UIController_Triangle_SendUserInfo",param); 
    }

    private void GetNowCoinBackSuccToTriangleUI(IEvent evt)
    {
        view.GetNowCoinBackSuccEndReset(evt.data as PsKnapsackOrder,model); 
    }

    private void GetNowCoinBackInfoError()
    {
        view.DoTips("Triangle_InfoErrorServiceBack"); 
    }

    private void GetHistoryCoinBackSuccToTriangleUI(IEvent evt)
    {
        // This is a hard cast, so event data of another type throws here. The success handler
        // above uses as instead and passes null on to the view.
        ScKnapsackOrdersHistory data = (ScKnapsackOrdersHistory)evt.data;
        view.SetGetNowCoinBackHistoryInfo(data); 
    }

}
