// Replacement for StrangeIoC's event dispatcher, written from the game's calls.
namespace strange.extensions.dispatcher.eventdispatcher.impl
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.dispatcher.api;
	using strange.extensions.dispatcher.eventdispatcher.api;
	using strange.framework.api;

	public class EventDispatcher : IEventDispatcher, IBinder
	{
		private readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();
		private readonly List<ITriggerClient> triggerClients = new List<ITriggerClient>();

		public void AddTriggerClient(ITriggerClient client)
		{
			triggerClients.Add(client);
		}

		public void AddListener(object evtKey, Action callback)
		{
			Add(evtKey, callback);
		}

		public void AddListener(object evtKey, Action<IEvent> callback)
		{
			Add(evtKey, callback);
		}

		public void RemoveListener(object evtKey, Action callback)
		{
			Remove(evtKey, callback);
		}

		public void RemoveListener(object evtKey, Action<IEvent> callback)
		{
			Remove(evtKey, callback);
		}

		public void Dispatch(object evtKey)
		{
			Dispatch(evtKey, null);
		}

		/// <summary>
		/// Trigger clients first, then the listeners registered when the dispatch began: a listener
		/// added or removed by another listener only counts from the next dispatch.
		/// </summary>
		public void Dispatch(object evtKey, object data)
		{
			// A new event is made for each dispatch and is never pooled or released afterwards,
			// unlike StrangeIoC, which takes its events from a shared pool and returns them after
			// the listeners run.
			IEvent evt = new DispatchedEvent(evtKey, data);
			foreach (ITriggerClient client in triggerClients.ToArray())
			{
				client.Trigger(evtKey, evt);
			}
			List<Delegate> list;
			if (!listeners.TryGetValue(evtKey, out list))
			{
				return;
			}
			foreach (Delegate callback in list.ToArray())
			{
				if (callback is Action<IEvent>)
				{
					((Action<IEvent>)callback)(evt);
				}
				else
				{
					((Action)callback)();
				}
			}
		}

		private void Add(object evtKey, Delegate callback)
		{
			List<Delegate> list;
			if (!listeners.TryGetValue(evtKey, out list))
			{
				list = new List<Delegate>();
				listeners[evtKey] = list;
			}
			list.Add(callback);
		}

		private void Remove(object evtKey, Delegate callback)
		{
			List<Delegate> list;
			if (listeners.TryGetValue(evtKey, out list))
			{
				list.Remove(callback);
			}
		}
	}
}
