/*
 * Maps command names to their MethodTarget handlers. Registering a name twice throws, so each name
 * keeps one handler, and ListCommands returns the dictionary itself.
 */
using System;
using System.Collections.Generic;

namespace Mmo.Shell
{
	public class ConfigurableCommandRegistry
	{
		public IDictionary<string, MethodTarget> ListCommands
		{
			get { return commands; }
		}

		public void Register(string commandName, MethodTarget cmdHandler)
		{
			if (commands.ContainsKey(commandName))
			{
				MethodTarget existing = commands[commandName];
				throw new ArgumentException(string.Format("Illegal registration for command '{0}': Attempt to register both '{1}' and '{2}'", commandName, cmdHandler, existing));
			}
			commands[commandName] = cmdHandler;
		}

		IDictionary<string, MethodTarget> commands = new Dictionary<string, MethodTarget>();
	}
}
