// Replacement for StrangeIoC's dispatched event object, written from the game's calls.
namespace strange.extensions.dispatcher.eventdispatcher.impl
{
	using strange.extensions.dispatcher.eventdispatcher.api;

	public class DispatchedEvent : IEvent
	{
		public DispatchedEvent(object type, object data)
		{
			this.type = type;
			this.data = data;
		}

		public object type { get; private set; }

		public object data { get; private set; }
	}
}
