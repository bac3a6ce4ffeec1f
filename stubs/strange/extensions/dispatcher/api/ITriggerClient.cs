// Replacement for StrangeIoC's dispatcher trigger-client interface, written from the game's calls.
namespace strange.extensions.dispatcher.api
{
	/// <summary>
	/// Told of every dispatch before the listeners are (the command binder is one).
	/// </summary>
	public interface ITriggerClient
	{
		void Trigger(object key, object data);
	}
}
