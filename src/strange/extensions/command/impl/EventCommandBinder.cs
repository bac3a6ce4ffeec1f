/*
 * Builds each one-shot command through the injector. It binds the command type, and any triggering
 * IEvent, for the time of creation only, and it releases pooled commands through IPoolable.
 */
namespace strange.extensions.command.impl
{
	using strange.extensions.command.api;
	using strange.extensions.context.api;
	using strange.extensions.dispatcher.eventdispatcher.api;
	using strange.extensions.pool.api;

	public class EventCommandBinder : CommandBinder
	{
		public EventCommandBinder()
		{
		}

		override protected ICommand mapOneShotCommand(object cmd, object data)
		{
			injectionBinder.Bind<ICommand>().To(cmd);

			if (data is IEvent)
			{
				injectionBinder.Bind<IEvent>().ToValue(data).ToInject(false);
			}

			ICommand command = injectionBinder.GetInstance<ICommand>();
			// A null instance becomes a BAD_CONSTRUCTOR CommandException, naming the event type
			// when there is one.
			if (command == null)
			{
				string msg = "A Command ";
				if (data is IEvent)
				{
					IEvent evt = data as IEvent;
					msg += "tied to event " + evt.type;
				}
				msg += " could not be instantiated.\nThis might be caused by a null pointer during instantiation or failing to override Execute (generally you shouldn't have constructor code in Commands).";
				throw new CommandException(msg, CommandExceptionType.BAD_CONSTRUCTOR);
			}
			command.data = data;
			// Both temporary bindings are removed once the instance exists, so the next call can
			// bind its own command and event.
			if (data is IEvent)
			{
				injectionBinder.Unbind<IEvent>();
			}
			injectionBinder.Unbind<ICommand>();
			return command;
		}

		override protected void releaseCommand(object command)
		{
			if (command is IPoolable)
			{
				(command as IPoolable).Release();
			}
		}
	}
}
