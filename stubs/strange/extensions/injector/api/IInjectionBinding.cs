// Replacement for StrangeIoC's injection binding interface, written from the game's calls.
namespace strange.extensions.injector.api
{
	/// <summary>
	/// One binding of a type (and optional name) to a concrete type or a value. Every setter
	/// returns the binding, so calls chain.
	/// </summary>
	public interface IInjectionBinding
	{
		IInjectionBinding To<T>();

		/// <summary>The concrete type, given as a System.Type.</summary>
		IInjectionBinding To(object type);

		/// <summary>One instance, created on first resolve.</summary>
		IInjectionBinding ToSingleton();

		/// <summary>Always this object; a value wins over ToSingleton.</summary>
		IInjectionBinding ToValue(object value);

		/// <summary>Moves the binding under a name, compared with Equals; null is unnamed.</summary>
		IInjectionBinding ToName(object name);

		/// <summary>False keeps a value from being injected into when it is handed out.</summary>
		IInjectionBinding ToInject(bool value);
	}
}
