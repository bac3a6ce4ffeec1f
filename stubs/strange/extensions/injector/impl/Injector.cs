// Replacement for StrangeIoC's injector (property injection and [PostConstruct]), written from the game's calls.
namespace strange.extensions.injector.impl
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	internal static class Injector
	{
		private const BindingFlags Members = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private class Plan
		{
			public readonly List<KeyValuePair<PropertyInfo, object>> properties = new List<KeyValuePair<PropertyInfo, object>>();
			public MethodInfo[] postConstructs;
		}

		private static readonly Dictionary<Type, Plan> plans = new Dictionary<Type, Plan>();

		/// <summary>
		/// Sets every [Inject] property of the class chain, public or not, to the binding of its
		/// type and name; then runs the [PostConstruct] methods, lowest priority number first.
		/// </summary>
		public static void Inject(object target, InjectionBinder binder)
		{
			Type type = target.GetType();
			Plan plan = GetPlan(type);
			foreach (KeyValuePair<PropertyInfo, object> entry in plan.properties)
			{
				entry.Key.SetValue(target, binder.Resolve(entry.Key.PropertyType, entry.Value, type.Name + "." + entry.Key.Name));
			}
			foreach (MethodInfo method in plan.postConstructs)
			{
				method.Invoke(target, null);
			}
		}

		private static Plan GetPlan(Type type)
		{
			Plan plan;
			if (plans.TryGetValue(type, out plan))
			{
				return plan;
			}
			plan = new Plan();
			List<KeyValuePair<MethodInfo, int>> methods = new List<KeyValuePair<MethodInfo, int>>();
			// The most derived declaration wins: an overridden property or method is not used twice.
			HashSet<string> seenProperties = new HashSet<string>();
			HashSet<RuntimeMethodHandle> seenMethods = new HashSet<RuntimeMethodHandle>();
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (PropertyInfo property in t.GetProperties(Members))
				{
					global::Inject inject = (global::Inject)Attribute.GetCustomAttribute(property, typeof(global::Inject), true);
					if (seenProperties.Add(property.Name) && inject != null)
					{
						plan.properties.Add(new KeyValuePair<PropertyInfo, object>(property, inject.name));
					}
				}
				foreach (MethodInfo method in t.GetMethods(Members))
				{
					global::PostConstruct post = (global::PostConstruct)Attribute.GetCustomAttribute(method, typeof(global::PostConstruct), true);
					if (seenMethods.Add(method.GetBaseDefinition().MethodHandle) && post != null)
					{
						methods.Add(new KeyValuePair<MethodInfo, int>(method, post.priority));
					}
				}
			}
			plan.postConstructs = methods.OrderBy(m => m.Value).Select(m => m.Key).ToArray();
			plans[type] = plan;
			return plan;
		}
	}
}
