// Replacement for StrangeIoC's command binder, written from the game's calls.
namespace strange.extensions.command.impl
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.command.api;
	using strange.extensions.dispatcher.api;
	using strange.extensions.injector.api;

	public class CommandBinder : ICommandBinder, ITriggerClient
	{
		private readonly Dictionary<object, CommandBinding> bindings = new Dictionary<object, CommandBinding>();

		/// <summary>Retained commands are held here so they (and their listeners) stay alive.</summary>
		private readonly HashSet<ICommand> retained = new HashSet<ICommand>();

		public IInjectionBinder injectionBinder { get; set; }

		public ICommandBinding Bind(object key)
		{
			CommandBinding binding;
			if (!bindings.TryGetValue(key, out binding))
			{
				binding = new CommandBinding();
				bindings[key] = binding;
			}
			return binding;
		}

		/// <summary>
		/// Runs the commands bound to the key: each is created and injected, executed, then kept if
		/// it called Retain, else released. A Once binding is removed before its commands run.
		/// </summary>
		public void Trigger(object key, object data)
		{
			CommandBinding binding;
			if (!bindings.TryGetValue(key, out binding))
			{
				return;
			}
			if (binding.isOneOff)
			{
				bindings.Remove(key);
			}
			foreach (Type type in binding.commands.ToArray())
			{
				ICommand command = mapOneShotCommand(type, data);
				if (command is Command)
				{
					((Command)command).commandBinder = this;
				}
				command.Execute();
				if (command.retain)
				{
					retained.Add(command);
				}
				else
				{
					releaseCommand(command);
				}
			}
		}

		protected virtual ICommand mapOneShotCommand(object cmd, object data)
		{
			injectionBinder.Bind<ICommand>().To(cmd);
			ICommand command = injectionBinder.GetInstance<ICommand>();
			injectionBinder.Unbind<ICommand>();
			command.data = data;
			return command;
		}

		protected virtual void releaseCommand(object command)
		{
		}

		internal void Released(ICommand command)
		{
			if (retained.Remove(command))
			{
				releaseCommand(command);
			}
		}
	}
}
