/*
 * Forwards the game-over screen's navigation event to UIController_ToOtherScreen with its
 * UICommandData unchanged, so that UICommand does the actual view switching.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class OverUICommand : EventCommand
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
        // Retaining the command keeps this listener registered after Execute ends.
        Retain();
        dispatcher.AddListener(ApplicationCmd.OverUI_OverToOtherScreen, OverUI_OverToOtherScreen);

    }
    /// <summary>
    /// OverUI界面来到其他界面（点击按钮）
    /// </summary>
    /// <param name="a"></param>
    private void OverUI_OverToOtherScreen(IEvent a)
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_ToOtherScreen, a.data);
    }
}
