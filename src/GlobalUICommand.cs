/*
 * Event command that, when executed, only retains itself so it stays alive past Execute.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;

public class GlobalUICommand : EventCommand
{
    [Inject]
    public Model model { get; set; }

    public override void Execute()
    {
        Retain();
    }
}
