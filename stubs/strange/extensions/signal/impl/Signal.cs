// Replacement for StrangeIoC's one-argument signal, written from the game's calls.
namespace strange.extensions.signal.impl
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.signal.api;

	public class Signal<T> : ISignal<T>
	{
		private readonly List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> callback)
		{
			listeners.Add(callback);
		}

		public void RemoveListener(Action<T> callback)
		{
			listeners.Remove(callback);
		}

		/// <summary>Calls the listeners registered when the dispatch began.</summary>
		public void Dispatch(T value)
		{
			foreach (Action<T> callback in listeners.ToArray())
			{
				callback(value);
			}
		}
	}
}
