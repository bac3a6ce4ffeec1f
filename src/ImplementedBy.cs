using System;
using strange.extensions.injector.api;

/// <summary>
/// 标记一个抽象类，由抽象类构成一个强大的类层次结构.
/// 
///使用ImplementBy标记抽象类，来标识默认的实现类.
/// 
/// 因为抽象类是避免具体实现的一个典型的做法，我们不能用抽象类通过Implements来标记刚刚好的类型，因为抽象类不是具体实现。
///
///ImplementdBy给抽象类使用传统的继承.
/// 在绑定范围为“SCALE_CONTEXT”上的IInjectionBinder的会话过程中使用每种类型的上下文
///
/// When using class hierarchies, some constraints apply. Do not tag intermediate types with [ImplementedBy] as the first implementing
/// type will be used to override the implementing-most [ImplementedBy] type defined in the type being constructed by the 
/// IInjectionBinder for the current session 
/// </summary>
[AttributeUsage (AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
public class ImplementedBy : System.Attribute
{
	/// <summary>
	/// Interfaces only, and one per interface. The scope defaults to SINGLE_CONTEXT, and the
	/// default type is the concrete class built for this interface.
	/// </summary>
	public ImplementedBy(Type defaultType,InjectionBindingScope scope = InjectionBindingScope.SINGLE_CONTEXT)
	{
		this.DefaultType = defaultType;
		this.Scope = scope;
	}

	public Type DefaultType {
		get;set;
	}

	public InjectionBindingScope Scope {
		get; set;
	}

}
