// Replacement for StrangeIoC's dispatched event interface, written from the game's calls.
namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public interface IEvent
	{
		/// <summary>The key the event was dispatched under.</summary>
		object type { get; }

		object data { get; }
	}
}
