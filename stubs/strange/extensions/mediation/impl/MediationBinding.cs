// Replacement for StrangeIoC's mediation binding, written from the game's calls.
namespace strange.extensions.mediation.impl
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.mediation.api;

	public class MediationBinding : IMediationBinding
	{
		internal readonly List<Type> mediators = new List<Type>();

		public IMediationBinding To<T>()
		{
			mediators.Add(typeof(T));
			return this;
		}
	}
}
