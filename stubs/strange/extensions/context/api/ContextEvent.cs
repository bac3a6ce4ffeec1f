// Replacement for StrangeIoC's context events, written from the game's calls.
namespace strange.extensions.context.api
{
	public enum ContextEvent
	{
		/// <summary>Dispatched on the context dispatcher once the bindings are made.</summary>
		START,
	}
}
