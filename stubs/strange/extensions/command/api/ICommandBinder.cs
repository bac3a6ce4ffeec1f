// Replacement for StrangeIoC's command binder interfaces, written from the game's calls.
namespace strange.extensions.command.api
{
	using strange.framework.api;

	public interface ICommandBinder : IBinder
	{
		/// <summary>The binding of the key (any object, compared with Equals), made on first use.</summary>
		ICommandBinding Bind(object key);
	}

	public interface ICommandBinding
	{
		/// <summary>Adds a command to run, in order, on each dispatch of the key.</summary>
		ICommandBinding To<T>() where T : ICommand;

		/// <summary>The binding is removed the first time its key is dispatched.</summary>
		ICommandBinding Once();
	}
}
