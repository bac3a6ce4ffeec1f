/*
 * Marks a method as a shell command; a non-empty Key replaces the method name.
 */
using System;

namespace Mmo.Shell
{
	[AttributeUsage(AttributeTargets.Method)]
	public class ShellMethod : Attribute
	{
		private string key;
		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		public ShellMethod()
		{
		}

		public ShellMethod(string key)
		{
			this.Key = key;
		}
	}
}
