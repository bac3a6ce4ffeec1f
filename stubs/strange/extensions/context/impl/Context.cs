// Replacement for StrangeIoC's context base class, written from the game's calls.
namespace strange.extensions.context.impl
{
	using strange.extensions.context.api;
	using UnityEngine;

	public class Context
	{
		/// <summary>The first context built, until it is removed; views without a context view above them use it.</summary>
		public static Context firstContext;

		public Context(MonoBehaviour view)
			: this(view, ContextStartupFlags.AUTOMATIC)
		{
		}

		/// <summary>
		/// Builds the whole context: core bindings, mapBindings, postBindings, then Launch.
		/// </summary>
		public Context(MonoBehaviour view, ContextStartupFlags flags)
		{
			if (firstContext == null)
			{
				firstContext = this;
			}
			contextView = view;
			addCoreComponents();
			mapBindings();
			postBindings();
			Launch();
		}

		public MonoBehaviour contextView { get; private set; }

		protected virtual void addCoreComponents()
		{
		}

		protected virtual void mapBindings()
		{
		}

		protected virtual void postBindings()
		{
		}

		public virtual void Launch()
		{
		}

		public virtual void AddView(MonoBehaviour view)
		{
		}

		public virtual void RemoveView(MonoBehaviour view)
		{
		}

		public virtual void OnRemove()
		{
			if (firstContext == this)
			{
				firstContext = null;
			}
		}
	}
}
