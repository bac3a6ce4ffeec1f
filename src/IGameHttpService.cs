/// <summary>
/// Sends one message object to the game server; the reply comes back on the message dispatcher.
/// </summary>
public interface IGameHttpService
{
    void SendMessage(object messageData);
}
