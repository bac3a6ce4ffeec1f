/*
 * Registers two shell commands that print game definition data: def-mis shows one mission
 * definition by id, and def-opt prints the game options as JSON through LitJson.
 */
using LitJson;
using Mmo.Shell;

public class Ball2kMetadataGmCommands
{
	[Inject]
	public GameDefManager GameDefManager { get; set; }

	//def-mis 1
	[ShellMethod("def-mis")]
	public string ShowMissionDefs(int missionId)
	{
		return string.Format("Mission {0} ---- {1}.", missionId, GameDefManager.GetMissionDef(missionId));
	}

	//def-opt
	[ShellMethod("def-opt")]
	public string ShowGameOptions(int a)
	{
		return string.Format("GameOptions {0} ---- {1}.", a, JsonMapper.ToJson(GameDefManager.GameOptions));
	}
}
