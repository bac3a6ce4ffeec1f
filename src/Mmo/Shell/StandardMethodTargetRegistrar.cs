/*
 * Registers shell commands from the added objects: methods on each object's type that carry
 * ShellMethod are paired with that object in a MethodTarget and added to the registry.
 */
using Mmo.Common.Utils;
using System.Collections.Generic;
using System.Reflection;

namespace Mmo.Shell
{
	public class StandardMethodTargetRegistrar : IMethodTargetRegistrar
	{
		private IList<object> commandBeans = new List<object>();

		public void AddCommandBean(object obj)
		{
			commandBeans.Add(obj);
		}


		public void Register(ConfigurableCommandRegistry registry)
		{
			foreach (object bean in commandBeans)
			{
				ReflectionUtils.DoWithMethods(bean.GetType(),
					delegate (MethodInfo method)
					{
						string commandName = ReflectionUtils.GetCustomAttribute<ShellMethod>(method, false).Key;
						// An empty or absent Key falls back to the method name; two methods that
						// end up with one name make Register throw.
						if (string.IsNullOrEmpty(commandName))
						{
							commandName = method.Name;
						}

						MethodTarget handler = new MethodTarget(method, bean);
						registry.Register(commandName, handler);
					},
					method => ReflectionUtils.GetCustomAttribute<ShellMethod>(method, false) != null);
			}
		}
	}
}
