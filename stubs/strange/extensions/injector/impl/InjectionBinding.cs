// Replacement for StrangeIoC's injection binding, written from the game's calls.
namespace strange.extensions.injector.impl
{
	using System;
	using strange.extensions.injector.api;

	public class InjectionBinding : IInjectionBinding
	{
		internal readonly Type key;
		internal Type concreteType;
		internal object name;
		internal bool isSingleton;
		internal object value;
		internal bool hasValue;
		internal bool toInject = true;
		internal bool injected;

		public InjectionBinding(Type key)
		{
			this.key = key;
			concreteType = key;
		}

		public IInjectionBinding To<T>()
		{
			return To(typeof(T));
		}

		public IInjectionBinding To(object type)
		{
			concreteType = (Type)type;
			return this;
		}

		public IInjectionBinding ToSingleton()
		{
			isSingleton = true;
			return this;
		}

		public IInjectionBinding ToValue(object value)
		{
			// Nothing checks that the value fits the key type, unlike StrangeIoC's binding, which
			// throws.
			this.value = value;
			hasValue = true;
			return this;
		}

		public IInjectionBinding ToName(object name)
		{
			this.name = name;
			return this;
		}

		public IInjectionBinding ToInject(bool value)
		{
			toInject = value;
			return this;
		}
	}
}
