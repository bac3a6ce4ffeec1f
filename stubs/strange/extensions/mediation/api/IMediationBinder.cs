// Replacement for StrangeIoC's mediation binder interfaces, written from the game's calls.
namespace strange.extensions.mediation.api
{
	using strange.framework.api;
	using UnityEngine;

	public interface IMediationBinder : IBinder
	{
		/// <summary>The binding of views of exactly type T, made on first use.</summary>
		IMediationBinding Bind<T>();

		/// <summary>Adds, injects and registers the mediators bound to the view's type.</summary>
		void OnViewAdded(MonoBehaviour view);

		/// <summary>Calls OnRemove on the view's mediators.</summary>
		void OnViewRemoved(MonoBehaviour view);
	}

	public interface IMediationBinding
	{
		IMediationBinding To<T>();
	}
}
