// Replacement for StrangeIoC's mediation binder, written from the game's calls.
namespace strange.extensions.mediation.impl
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.injector.api;
	using strange.extensions.mediation.api;
	using UnityEngine;

	public class MediationBinder : IMediationBinder
	{
		private readonly IInjectionBinder injectionBinder;
		private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
		private readonly Dictionary<MonoBehaviour, List<Mediator>> mediated = new Dictionary<MonoBehaviour, List<Mediator>>();

		public MediationBinder(IInjectionBinder injectionBinder)
		{
			this.injectionBinder = injectionBinder;
		}

		public IMediationBinding Bind<T>()
		{
			MediationBinding binding;
			if (!bindings.TryGetValue(typeof(T), out binding))
			{
				binding = new MediationBinding();
				bindings[typeof(T)] = binding;
			}
			return binding;
		}

		/// <summary>
		/// Each mediator is a component on the view's GameObject. While it is injected, the view's
		/// exact type is bound to the view, so an [Inject] property of that type gets it.
		/// </summary>
		public void OnViewAdded(MonoBehaviour view)
		{
			Type viewType = view.GetType();
			MediationBinding binding;
			if (!bindings.TryGetValue(viewType, out binding))
			{
				return;
			}
			List<Mediator> mediators = new List<Mediator>();
			mediated[view] = mediators;
			foreach (Type mediatorType in binding.mediators)
			{
				Mediator mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
				injectionBinder.Bind(viewType).ToValue(view).ToInject(false);
				injectionBinder.Inject(mediator);
				injectionBinder.Unbind(viewType, null);
				mediators.Add(mediator);
				mediator.OnRegister();
			}
		}

		public void OnViewRemoved(MonoBehaviour view)
		{
			List<Mediator> mediators;
			if (!mediated.TryGetValue(view, out mediators))
			{
				return;
			}
			mediated.Remove(view);
			foreach (Mediator mediator in mediators)
			{
				mediator.OnRemove();
			}
		}
	}
}
