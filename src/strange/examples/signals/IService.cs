namespace strange.examples.signals
{
	/// A service that posts a message to a server.
	public interface IService
	{
		void Request(MessageData messageData);
	}
}
