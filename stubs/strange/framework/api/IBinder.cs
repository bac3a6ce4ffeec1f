// Replacement for StrangeIoC's binder marker interface, written from the game's calls.
namespace strange.framework.api
{
	/// <summary>
	/// Implemented by the injection, command and mediation binders.
	/// </summary>
	public interface IBinder
	{
	}
}
