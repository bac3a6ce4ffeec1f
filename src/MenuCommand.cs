/*
 * Relays menu events onto the shared dispatcher. Once executed and retained, it forwards a screen
 * change request to UIController_ToOtherScreen with the same UICommandData, and turns a start-game
 * click into MainGame_GameStart with no payload.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class MenuCommand : EventCommand {

	private Model _model;

	[Inject]
	public Model model {
		get {
			return _model;
		}
		set {
			_model = value;
		}
	}
    public override void Execute ()
	{   
        // Retain keeps the command alive after Execute returns, so the two listeners added below
        // keep firing.
        Retain ();
		dispatcher.AddListener (ApplicationCmd.Menu_MoveToOtherScreen, Menu_MoveToOtherScreen);
        dispatcher.AddListener (ApplicationCmd.Menu_StartGame, Menu_StartGame);

    }
    /// <summary>
    /// 点击游戏开始（进入游戏）
    /// </summary>
    /// <param name="a"></param>
    void Menu_StartGame(IEvent a) {
        dispatcher.Dispatch(ApplicationCmd.MainGame_GameStart);
    }
    /// <summary>
    /// 菜单界面的command，主要配合UI界面的切换
    /// </summary>
    /// <param name="a"></param>
    private void Menu_MoveToOtherScreen (IEvent a)
	{
        Debug.Log("进入菜单控制器MenuCommand");
        dispatcher.Dispatch (ApplicationCmd.UIController_ToOtherScreen, a.data);        
    }
}
