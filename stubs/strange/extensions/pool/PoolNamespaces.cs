// Replacement for StrangeIoC's pool implementation namespace (imported by the game, nothing in it used).
namespace strange.extensions.pool.impl
{
	/// <summary>Keeps the namespace present; pools are not supported.</summary>
	public static class PoolImplAnchor
	{
	}
}
