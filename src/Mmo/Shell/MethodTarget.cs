/*
 * Pairs a reflected method with the object it is invoked on; Of and the constructor do the same
 * thing, and both properties can still be set afterwards.
 */
using System.Reflection;

namespace Mmo.Shell
{
	/// <summary>
	/// Holds method and target instance for method call.
	/// </summary>
	public class MethodTarget
	{
		public static MethodTarget Of(MethodInfo method, object target)
		{
			return new MethodTarget(method, target);
		}

		private MethodInfo method;

		public MethodInfo Method
		{
			get { return method; }
			set { method = value; }
		}

		private object bean;

		public object Bean
		{
			get { return bean; }
			set { bean = value; }
		}

		public MethodTarget(MethodInfo method, object bean)
		{
			this.method = method;
			this.bean = bean;
		}
	}
}
