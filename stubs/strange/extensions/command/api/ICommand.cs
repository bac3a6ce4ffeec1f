// Replacement for StrangeIoC's command interface, written from the game's calls.
namespace strange.extensions.command.api
{
	public interface ICommand
	{
		void Execute();

		/// <summary>Keeps the command alive after Execute returns.</summary>
		void Retain();

		void Release();

		bool retain { get; }

		/// <summary>What the command was triggered with (the IEvent for event commands).</summary>
		object data { get; set; }
	}
}
