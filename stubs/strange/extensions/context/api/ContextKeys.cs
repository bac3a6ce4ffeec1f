// Replacement for StrangeIoC's context injection keys, written from the game's calls.
namespace strange.extensions.context.api
{
	public enum ContextKeys
	{
		/// <summary>The GameObject of the context view.</summary>
		CONTEXT_VIEW,

		/// <summary>The context-wide IEventDispatcher, which also triggers the commands.</summary>
		CONTEXT_DISPATCHER,
	}
}
