/*
 * Connects NewMenuView's box-gift panel to app-wide events. OnRegister calls view.Init, then
 * subscribes to the view's button events and to the context events "Box_SuccBackSingle" and
 * "Check_Level_Box_Con_Visible". A box reply is passed to the view, and the triangle button
 * requests a move to TriangleUI.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class NewMenuMediator : EventMediator
{
    [Inject] public NewMenuView view { get; set; }

    [Inject] public Model model { get; set; }

    /// <summary>
    /// Delay in seconds before OpenCD runs after OpenSendDouleInfoCD. Being a public field, it
    /// takes any value serialized on the component instead of 15.
    /// </summary>
    public float DoubleBoxSendInfoCD = 15;

    public bool IsSendDoubleBoxSendInfoCD =true;
    public override void OnRegister()
    {
        view.Init();

        //宝箱界面
        view.dispatcher.AddListener(NewMenuView.Event_OnClickBoxBtn, OnClickBoxBtn);
        view.dispatcher.AddListener(NewMenuView.Event_OnClickSuccConBoxOpenBtn, OnClickSuccConBoxOpenBtn);
        view.dispatcher.AddListener(NewMenuView.Event_OnClickTriangleBtn, OnClickTriangleBtn);
        view.dispatcher.AddListener(NewMenuView.Event_CheckLevelConAndBoxCon, Event_CheckLevelConAndBoxCon);
        dispatcher.AddListener("Box_SuccBackSingle", Box_SuccBackSingle);
        // The context event reuses the same check handler as the view's
        // Event_CheckLevelConAndBoxCon.
        dispatcher.AddListener("Check_Level_Box_Con_Visible", Event_CheckLevelConAndBoxCon);
    }


    void OnClickBoxBtn()
    {
        dispatcher.Dispatch("UIController_Send_BallGetMyEat");
    }

    void OnClickSuccConBoxOpenBtn()
    {
    }

    void Box_SuccBackSingle(IEvent evt)
    {
        if (view != null)
        {
            // The cast requires the event data to be a ScBall_openBall; any other type throws
            // InvalidCastException.
            ScBall_openBall redPacketMapInfo = (ScBall_openBall)evt.data;
            view.Box_SuccBackSingle(redPacketMapInfo);
        }
    }


    void OnClickTriangleBtn()
    {
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.TriangleUI, true));
    }
    //重置数据
    public void OpenSendDouleInfoCD()
    {
        // MonoBehaviour.Invoke finds the method by its name string, so renaming OpenCD silently
        // stops the flag reset.
        Invoke("OpenCD", DoubleBoxSendInfoCD);
    }

    void OpenCD()
    {
        IsSendDoubleBoxSendInfoCD = true;
    }

    public void CloseDoubleIcon()
    {
    }

    //根据2个界面得打开状态隐藏宝箱界面
    void Event_CheckLevelConAndBoxCon()
    {
        // Hides the box panel and clears the native ad only when LevleUPUI is registered and
        // active while boxCon is also active.
        model.UI_View_Dic.TryGetValue(UIName.LevleUPUI, out View src);
        if (src != null && src.gameObject.activeSelf && view.boxCon.activeSelf)
        {
            view.boxCon.SetActive(false);

            ToponAdManager.Instance.CleanNativeAdView();
        }
    }
}
