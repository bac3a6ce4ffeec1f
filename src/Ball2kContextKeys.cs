/// <summary>
/// Binding names of the game's own context objects. MESSAGE_DISPATCHER names the network
/// IEventDispatcher, the second dispatcher beside the context one.
/// </summary>
public enum Ball2kContextKeys
{
    MESSAGE_DISPATCHER
}
