using Mmo.Common.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Mmo.Shell
{
	/// <summary>
	/// Main entrance of Shell.
	/// also a facade.
	/// </summary>
	public class Shell
	{
		public static readonly object NoInput = new object();
		private MethodTargetRegistrar registrar;

		public MethodTargetRegistrar Registrar
		{
			get { return registrar; }
			set { registrar = value; }
		}

		public void Initialize()
		{
			// Subscribes on every call, so calling Initialize twice runs each command twice.
			DebugLogView.GmCommandReceived += OnInput;
			// 配置便利类
			ConfigurableCommandRegistry registry = new ConfigurableCommandRegistry();

			// Without a registrar the table stays empty and every command logs "not found".
			if (registrar != null)
				registrar(registry);

			commands = registry.ListCommands;
		}

		public void OnInput(string input)
		{
			object evaluate = Evaluate(input);
			// Compared by reference with the sentinel. A command returning null falls through and
			// is logged as a result.
			if (evaluate == NoInput)
			{
				Debug.Log(string.Format("[Shell] Evaluate no input."));
				return;
			}
			Exception exc = evaluate as Exception;
			if (exc != null)
			{
				Debug.Log(String.Format("[Shell] Evaluate cmd error {0}.", exc.Message));
				return;
			}

			Debug.Log(String.Format("[Shell] Evaluate {0}.", evaluate));
		}

		private object Evaluate(string input)
		{
			if (input == null)
			{
				return NoInput;
			}

			CmdParser c = new CmdParser();

			// A ShellException from an unclosed quote is returned, and OnInput logs it as a cmd error.
			Cmd cmd;
			try
			{
				cmd = c.Parse(input);
			}
			catch (ShellException exc)
			{
				return exc;
			}
			if (cmd == null)
			{
				return NoInput;
			}

			if (!commands.ContainsKey(cmd.Name))
			{
				Debug.Log(string.Format("[Shell] Not found cmd handler {0} -- {1}", cmd.Name, input));
				return NoInput;
			}


			MethodTarget target = commands[cmd.Name];
			object ret;
			try
			{
				MethodInfo method = target.Method;
				object[] args = ConvertCmdArgsToMethodArgType(method, cmd);
				// Exceptions thrown inside the command arrive wrapped in
				// TargetInvocationException.
				ret = method.Invoke(target.Bean, args);
			}
			catch (Exception exc)
			{
				Debug.LogError(string.Format("[Shell] Invoke Error {0}", exc));
				return exc;
			}


			return ret;
		}

		private object[] ConvertCmdArgsToMethodArgType(MethodInfo method, Cmd cmd)
		{
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];

			// Extra words are ignored. Missing arguments stay null, which Invoke turns into zero or
			// default for value-type parameters; an unconvertible one is logged and rethrown, so the
			// command is not run.
			for (int i = 0; i < args.Length; i++)
			{
				var parameterInfo = parameters[i];
				if (cmd.Arguments.Has(i))
				{
					try
					{
						args[i] = ConvertUtils.ConvertTo(cmd.Arguments.Get(i), parameterInfo.ParameterType);
					}
					catch (Exception exc)
					{
						Debug.LogError(string.Format("[Shell] Parse Arg Error {0}", exc));
						throw;
					}
				}
			}

			return args;
		}

		private IDictionary<string, MethodTarget> commands = new Dictionary<string, MethodTarget>();
	}
}
