// Replacement for StrangeIoC's one-argument signal, written from the game's calls.
namespace strange.extensions.signal.impl
{
	using strange.extensions.signal.api;

	/// <summary>The game only dispatches its signals and adds no listener to them, so a dispatch reaches no one.</summary>
	public class Signal<T> : ISignal<T>
	{
		public void Dispatch(T value)
		{
		}
	}
}
