// Replacement for StrangeIoC's cross-context class, written from the game's calls.
namespace strange.extensions.context.impl
{
	using strange.extensions.context.api;
	using strange.extensions.injector.api;
	using strange.extensions.injector.impl;
	using UnityEngine;

	public class CrossContext : Context
	{
		public CrossContext(MonoBehaviour view)
			: base(view)
		{
		}

		public CrossContext(MonoBehaviour view, ContextStartupFlags flags)
			: base(view, flags)
		{
		}

		public ICrossContextInjectionBinder injectionBinder { get; set; }

		protected override void addCoreComponents()
		{
			base.addCoreComponents();
			// Only the binder is made here, and no cross-context dispatcher is bound, unlike
			// StrangeIoC's CrossContext.
			injectionBinder = new InjectionBinder();
		}
	}
}
