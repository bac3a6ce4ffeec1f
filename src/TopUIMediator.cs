/*
 * Wires the top bar view. On registration it initialises the view and stores it in the model's
 * view table. It then listens for coin updates and fly-effect requests, fills the coin text from
 * the model and finally dispatches TopUI_Command.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TopUIMediator : EventMediator
{

    [Inject]
    public TopUIView view { get; set; }

    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.Init();
        model.UI_View_Dic.Add(UIName.GlobalUI, view);
        dispatcher.AddListener("TopUI_UpdateCoinNum", OnUpdateCoin);
        dispatcher.AddListener("TopUI_FlyEffect", OnFlyEffect);

        view.SetCoinNum(model.GetCoin(""));

        dispatcher.Dispatch("TopUI_Command");

    }//onregress end

    private void OnUpdateCoin(IEvent evt)
    {
        // Event data must be a boxed int; any other type throws on this cast.
        view.SetCoinNum((int)(evt.data));
    }//func end

    private void OnFlyEffect(IEvent evt)
    {
        FlyEffectData data = evt.data as FlyEffectData;
        view.DoFly(data.Num, data.StartPos, data.StartPosType, data.PosY, data.LoadImgName, data.LoadPath, data.Scale);
    }//func end

 

}//Class End
