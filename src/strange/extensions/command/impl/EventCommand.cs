/*
 * Base for commands fired by events: the injector supplies the context dispatcher and the
 * triggering IEvent, and Retain and Release only defer to Command.
 */
namespace strange.extensions.command.impl
{
	using strange.extensions.context.api;
	using strange.extensions.dispatcher.eventdispatcher.api;
	using strange.extensions.injector.api;

	public class EventCommand : Command
	{
		private IEventDispatcher _dispatcher;
		private IEvent _evt;

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher
		{
			get { return _dispatcher; }
			set { _dispatcher = value; }
		}

		[Inject]
		public IEvent evt
		{
			get { return _evt; }
			set { _evt = value; }
		}

		public override void Retain()
		{
			base.Retain();
		}

		public override void Release()
		{
			base.Release();
		}
	}
}
