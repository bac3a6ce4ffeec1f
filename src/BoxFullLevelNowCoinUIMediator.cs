/*
 * Mediator for the full-level coin panel: OnRegister initializes the view, maps its two button
 * events to handlers and stores the view in model.UI_View_Dic.
 */
using strange.extensions.mediation.impl;

public class BoxFullLevelNowCoinUIMediator : EventMediator
{
    [Inject]
    public BoxFullLevelNowCoinUIView view { get; set; }
    
    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(BoxFullLevelNowCoinUIView.Event_OnClickGetBtn, OnClickGetBtn);
        view.dispatcher.AddListener(BoxFullLevelNowCoinUIView.Event_OnClickGoOnBtn, OnClickGoOnBtn);

        model.UI_View_Dic.Add(UIName.FullLevelNowCoinUI, view);
    }

    private void OnClickGetBtn()
    {
        // The Get button only shows the TopUI_TipsNoFullLevel tip, while Go On hides the panel.
        dispatcher.Dispatch("TopUI_Tips", "TopUI_TipsNoFullLevel");
    }

    private void OnClickGoOnBtn()
    {
        view.ShowVisible(false);
    }
}
