// Replacement for StrangeIoC's signal interface, written from the game's calls.
namespace strange.extensions.signal.api
{
	public interface ISignal<T>
	{
		void Dispatch(T value);
	}
}
