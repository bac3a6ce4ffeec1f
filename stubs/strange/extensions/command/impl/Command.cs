// Replacement for StrangeIoC's command base class, written from the game's calls.
namespace strange.extensions.command.impl
{
	using strange.extensions.command.api;

	public class Command : ICommand
	{
		/// <summary>The binder that ran the command, told once when a retained command is released.</summary>
		internal CommandBinder commandBinder;

		public object data { get; set; }

		public bool retain { get; private set; }

		public virtual void Execute()
		{
			throw new CommandException("You must override the Execute method in every Command", CommandExceptionType.EXECUTE_OVERRIDE);
		}

		public virtual void Retain()
		{
			retain = true;
		}

		public virtual void Release()
		{
			retain = false;
			if (commandBinder != null)
			{
				commandBinder.Released(this);
			}
		}
	}
}
