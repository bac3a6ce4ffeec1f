// Replacement for StrangeIoC's injection binder, written from the game's calls.
namespace strange.extensions.injector.impl
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.injector.api;

	public class InjectionBinder : ICrossContextInjectionBinder
	{
		private readonly Dictionary<Type, List<InjectionBinding>> bindings = new Dictionary<Type, List<InjectionBinding>>();

		public IInjectionBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		public IInjectionBinding Bind(Type key)
		{
			List<InjectionBinding> list;
			if (!bindings.TryGetValue(key, out list))
			{
				list = new List<InjectionBinding>();
				bindings[key] = list;
			}
			InjectionBinding binding = new InjectionBinding(key);
			list.Add(binding);
			return binding;
		}

		public T GetInstance<T>()
		{
			return (T)Resolve(typeof(T), null, "GetInstance");
		}

		public T GetInstance<T>(object name)
		{
			return (T)Resolve(typeof(T), name, "GetInstance");
		}

		public void Unbind<T>()
		{
			Unbind(typeof(T), null);
		}

		public void Unbind(Type key, object name)
		{
			List<InjectionBinding> list;
			if (bindings.TryGetValue(key, out list))
			{
				list.RemoveAll(binding => Equals(binding.name, name));
			}
		}

		public void Inject(object target)
		{
			Injector.Inject(target, this);
		}

		/// <summary>
		/// The last binding added under the name wins. The name is read at resolve time, so ToName
		/// after Bind never touches the unnamed binding of the same type.
		/// </summary>
		internal object Resolve(Type key, object name, string target)
		{
			InjectionBinding binding = null;
			List<InjectionBinding> list;
			if (bindings.TryGetValue(key, out list))
			{
				binding = list.FindLast(b => Equals(b.name, name));
			}
			if (binding == null)
			{
				throw new InjectionException("No binding for " + key.FullName + " named " + (name ?? "(none)") + ", needed by " + target + ".");
			}
			// A singleton is stored before its own properties are injected, so cycles resolve.
			if (binding.isSingleton && !binding.hasValue)
			{
				binding.value = Activator.CreateInstance(binding.concreteType);
				binding.hasValue = true;
			}
			if (!binding.hasValue)
			{
				object instance = Activator.CreateInstance(binding.concreteType);
				Injector.Inject(instance, this);
				return instance;
			}
			if (binding.toInject && !binding.injected)
			{
				binding.injected = true;
				Injector.Inject(binding.value, this);
			}
			return binding.value;
		}
	}
}
