// Replacement for StrangeIoC's event mediator, written from the game's calls.
namespace strange.extensions.mediation.impl
{
	using strange.extensions.context.api;
	using strange.extensions.dispatcher.eventdispatcher.api;

	public class EventMediator : Mediator
	{
		/// <summary>The context dispatcher, shared with commands and services.</summary>
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }
	}
}
