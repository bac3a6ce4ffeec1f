// Replacement for StrangeIoC's MVCS context, written from the game's calls.
namespace strange.extensions.context.impl
{
	using strange.extensions.command.api;
	using strange.extensions.command.impl;
	using strange.extensions.context.api;
	using strange.extensions.dispatcher.eventdispatcher.api;
	using strange.extensions.dispatcher.eventdispatcher.impl;
	using strange.extensions.mediation.api;
	using strange.extensions.mediation.impl;
	using UnityEngine;

	public class MVCSContext : CrossContext
	{
		public MVCSContext(MonoBehaviour view)
			: base(view)
		{
		}

		public MVCSContext(MonoBehaviour view, ContextStartupFlags flags)
			: base(view, flags)
		{
		}

		/// <summary>The context dispatcher, also bound as IEventDispatcher named CONTEXT_DISPATCHER.</summary>
		public IEventDispatcher dispatcher { get; private set; }

		public ICommandBinder commandBinder { get; private set; }

		public IMediationBinder mediationBinder { get; private set; }

		/// <summary>
		/// The bindings mapBindings may already need: the context view's GameObject, the context
		/// dispatcher, a new unnamed IEventDispatcher per injection (each view gets its own), and
		/// the binders.
		/// </summary>
		protected override void addCoreComponents()
		{
			base.addCoreComponents();
			injectionBinder.Bind<GameObject>().ToValue(contextView.gameObject).ToName(ContextKeys.CONTEXT_VIEW);
			EventDispatcher contextDispatcher = new EventDispatcher();
			dispatcher = contextDispatcher;
			injectionBinder.Bind<IEventDispatcher>().ToValue(contextDispatcher).ToName(ContextKeys.CONTEXT_DISPATCHER);
			injectionBinder.Bind<IEventDispatcher>().To<EventDispatcher>();
			EventCommandBinder eventCommandBinder = new EventCommandBinder();
			eventCommandBinder.injectionBinder = injectionBinder;
			contextDispatcher.AddTriggerClient(eventCommandBinder);
			commandBinder = eventCommandBinder;
			mediationBinder = new MediationBinder(injectionBinder);
		}

		public override void Launch()
		{
			dispatcher.Dispatch(ContextEvent.START);
		}

		/// <summary>Injects the view, then creates, injects and registers its mediators.</summary>
		public override void AddView(MonoBehaviour view)
		{
			injectionBinder.Inject(view);
			mediationBinder.OnViewAdded(view);
		}

		public override void RemoveView(MonoBehaviour view)
		{
			mediationBinder.OnViewRemoved(view);
		}
	}
}
