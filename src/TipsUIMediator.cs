/*
 * On registration, initialises the tips view, stores it in UI_View_Dic under UIName.TipsUI, and
 * passes the string data of each "TopUI_Tips" event to ScreenTips.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class TipsUIMediator : EventMediator
{
    [Inject] public TipsUIView view { get; set; }

    [Inject] public Model model { get; set; }

    public override void OnRegister()
    {
        view.Init();
        model.UI_View_Dic.Add(UIName.TipsUI, view);
        dispatcher.AddListener("TopUI_Tips", ShowTips);
    }

    void ShowTips(IEvent evt)
    {
        view.ScreenTips(evt.data as string);
    }
}
