/*
 * Forwards the shop screen's navigation event to UIController_ToOtherScreen with its payload
 * unchanged. The relay lasts as long as the command stays retained.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class ShopUICommand : EventCommand
{

    private Model _model;

    [Inject]
    public Model model
    {
        get
        {
            return _model;
        }
        set
        {
            _model = value;
        }
    }
    public override void Execute()
    {
        Retain();
        dispatcher.AddListener(ApplicationCmd.ShopUI_ToOtherScreen, ShopUI_ToOtherScreen);

    }
    private void ShopUI_ToOtherScreen(IEvent a)
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_ToOtherScreen, a.data);
    }

}
