/*
 * Startup command that saves the model's base info, adds an audio manager to the context view,
 * dispatches the UI controller and setting command events, then signs in through the message
 * sender.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;


public class StartCommand : EventCommand
{
    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject contextView { get; set; }
    [Inject]
    public Model model { get; set; }
    [Inject]
    public Ball2kMessageSender MessageSender { get; set; }
    /// <summary>
    ///     向服务器发送消息
    /// </summary>
    public override void Execute()
    {
        ApplicationCmd.ifDisPatchSaveData = true;
        model.SaveBaseInfo();
        // The audio manager becomes a component of the context view's game object, sharing its
        // lifetime.
        contextView.AddComponent<AudioManager>();
        //发送ui消息
        dispatcher.Dispatch("UIController_Command");
        //发送设置消息
        dispatcher.Dispatch("Setting_Command");
        MessageSender.CsAccountSignInSocial("1", "test002");
    }
}
