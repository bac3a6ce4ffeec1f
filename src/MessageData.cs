/// <summary>
/// Pairs a message type string with an optional payload object; the one-argument constructor leaves
/// data null.
/// </summary>
public class MessageData
{
	public object data;

	public string messageType = "";

	public MessageData(string type)
	{
		this.messageType = type;
	}

	public MessageData(string type, object data)
	{
		this.messageType = type;
		this.data = data;
	}
}
