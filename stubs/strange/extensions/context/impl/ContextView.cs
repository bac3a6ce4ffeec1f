// Replacement for StrangeIoC's context view, written from the game's calls.
namespace strange.extensions.context.impl
{
	using UnityEngine;

	/// <summary>
	/// The scene's root behaviour; subclasses build the context in their own Awake, so this class
	/// has none.
	/// </summary>
	public class ContextView : MonoBehaviour
	{
		public Context context { get; set; }

		protected virtual void OnDestroy()
		{
			if (context != null)
			{
				context.OnRemove();
			}
		}
	}
}
