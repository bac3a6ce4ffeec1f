// Replacement for StrangeIoC's injection binder interfaces, written from the game's calls.
namespace strange.extensions.injector.api
{
	using System;
	using strange.framework.api;

	public interface IInjectionBinder : IBinder
	{
		/// <summary>A new binding of T to T; a later binding of the same type and name shadows an earlier one.</summary>
		IInjectionBinding Bind<T>();

		IInjectionBinding Bind(Type key);

		T GetInstance<T>();

		T GetInstance<T>(object name);

		/// <summary>Removes the unnamed bindings of T.</summary>
		void Unbind<T>();

		void Unbind(Type key, object name);

		/// <summary>Sets every [Inject] property of the target, then runs its [PostConstruct] methods.</summary>
		void Inject(object target);
	}

	/// <summary>
	/// The binder reached through Context.firstContext. There is a single context, so it is the
	/// context's own binder.
	/// </summary>
	public interface ICrossContextInjectionBinder : IInjectionBinder
	{
	}
}
