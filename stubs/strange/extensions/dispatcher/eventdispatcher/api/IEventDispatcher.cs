// Replacement for StrangeIoC's event dispatcher interface, written from the game's calls.
namespace strange.extensions.dispatcher.eventdispatcher.api
{
	using System;

	/// <summary>
	/// Keys are any objects, compared with Equals. Listeners take no argument or the IEvent.
	/// </summary>
	public interface IEventDispatcher
	{
		void AddListener(object evtKey, Action callback);

		void AddListener(object evtKey, Action<IEvent> callback);

		void RemoveListener(object evtKey, Action callback);

		void RemoveListener(object evtKey, Action<IEvent> callback);

		void Dispatch(object evtKey);

		void Dispatch(object evtKey, object data);
	}
}
