/*
 * Retained command that relays level-up requests to change screens on to the UI controller event,
 * passing the event data through unchanged.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
public class LevelUpUICommand : EventCommand
{
    [Inject]
    public Model model { get; set; }

    public override void Execute()
    {
        // Retaining keeps the listener below alive after Execute returns.
        Retain();
        dispatcher.AddListener("LevelUpUI_LevelUpToOtherScreen", LevelUpUI_LevelUpToOtherScreen);
    }

    private void LevelUpUI_LevelUpToOtherScreen(IEvent evt)
    {

        dispatcher.Dispatch("UIController_ToOtherScreen", evt.data);

    }
}
