/*
 * Renames the event TopUI_Command_FlyEffect to TopUI_FlyEffect, passing the same payload through.
 * The command stays retained, so the relay keeps working after Execute returns.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TopUICommand : EventCommand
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
        dispatcher.AddListener(ApplicationCmd.TopUI_Command_FlyEffect, TopUI_Command_FlyEffect);
    }
    private void TopUI_Command_FlyEffect(IEvent a)
    {
        dispatcher.Dispatch(ApplicationCmd.TopUI_FlyEffect, a.data);
    }

}
