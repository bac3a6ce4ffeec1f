// Replacement for StrangeIoC's command exception types, written from the game's calls.
namespace strange.extensions.command.api
{
	public enum CommandExceptionType
	{
		/// <summary>The command could not be created.</summary>
		BAD_CONSTRUCTOR,

		/// <summary>The command does not override Execute.</summary>
		EXECUTE_OVERRIDE,
	}
}
