// Replacement for StrangeIoC's injection exception, written from the game's calls.
namespace strange.extensions.injector.impl
{
	using System;

	public class InjectionException : Exception
	{
		public InjectionException(string message)
			: base(message)
		{
		}
	}
}
