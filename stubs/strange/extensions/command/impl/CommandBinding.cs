// Replacement for StrangeIoC's command binding, written from the game's calls.
namespace strange.extensions.command.impl
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.command.api;

	public class CommandBinding : ICommandBinding
	{
		internal readonly List<Type> commands = new List<Type>();
		internal bool isOneOff;

		public ICommandBinding To<T>() where T : ICommand
		{
			commands.Add(typeof(T));
			return this;
		}

		public ICommandBinding Once()
		{
			isOneOff = true;
			return this;
		}
	}
}
