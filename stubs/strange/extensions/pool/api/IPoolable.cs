// Replacement for StrangeIoC's poolable interface, written from the game's calls.
namespace strange.extensions.pool.api
{
	/// <summary>An object that goes back to a pool when released.</summary>
	public interface IPoolable
	{
		void Release();
	}
}
