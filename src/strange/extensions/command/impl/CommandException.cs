/*
 * Command-layer exception that carries a CommandExceptionType, so failure kinds can be told apart;
 * the parameterless form leaves the type at its default.
 */
namespace strange.extensions.command.impl
{
	using System;
	using strange.extensions.command.api;

	public class CommandException : Exception
	{
		private CommandExceptionType _type;

		public CommandExceptionType type
		{
			get { return _type; }
			set { _type = value; }
		}

		public CommandException()
			: base()
		{
		}

		public CommandException(string msg, CommandExceptionType value)
			: base(msg)
		{
			type = value;
		}
	}
}
