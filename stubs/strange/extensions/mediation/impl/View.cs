// Replacement for StrangeIoC's view base class, written from the game's calls.
namespace strange.extensions.mediation.impl
{
	using strange.extensions.context.impl;
	using UnityEngine;

	public class View : MonoBehaviour
	{
		private Context registeredContext;

		/// <summary>Registers with the context: the view is injected, then its mediators are made.</summary>
		protected virtual void Awake()
		{
			Register();
		}

		/// <summary>Registers here when no context existed yet in Awake.</summary>
		protected virtual void Start()
		{
			Register();
			if (registeredContext == null)
			{
				Debug.LogWarning("View " + name + " found no context to register with.");
			}
		}

		protected virtual void OnDestroy()
		{
			if (registeredContext != null)
			{
				registeredContext.RemoveView(this);
			}
		}

		public virtual void ShowVisible(bool visible)
		{
			gameObject.SetActive(visible);
		}

		/// <summary>
		/// The context of the nearest ContextView up the hierarchy, else the first context; once.
		/// </summary>
		private void Register()
		{
			if (registeredContext != null)
			{
				return;
			}
			Context context = Context.firstContext;
			for (Transform parent = transform; parent != null; parent = parent.parent)
			{
				ContextView contextView = parent.GetComponent<ContextView>();
				if (contextView != null && contextView.context != null)
				{
					context = contextView.context;
					break;
				}
			}
			if (context != null)
			{
				registeredContext = context;
				context.AddView(this);
			}
		}
	}
}
