// Replacement for StrangeIoC's context startup flags, written from the game's calls.
namespace strange.extensions.context.api
{
	using System;

	[Flags]
	public enum ContextStartupFlags
	{
		AUTOMATIC = 0,
	}
}
