// Replacement for StrangeIoC's mediator base class, written from the game's calls.
namespace strange.extensions.mediation.impl
{
	using UnityEngine;

	/// <summary>
	/// Has no Unity messages of its own: subclasses (and Ball, used without a view) define theirs.
	/// </summary>
	public class Mediator : MonoBehaviour
	{
		/// <summary>Called once, after the mediator is injected.</summary>
		public virtual void OnRegister()
		{
		}

		/// <summary>Called when its view is destroyed.</summary>
		public virtual void OnRemove()
		{
		}
	}
}
