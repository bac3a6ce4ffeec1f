// Replacement for StrangeIoC's injection binding scope, written from the game's calls.
namespace strange.extensions.injector.api
{
	public enum InjectionBindingScope
	{
		SINGLE_CONTEXT,
	}
}
