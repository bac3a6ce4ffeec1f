using System;

/// <summary>
/// 修饰view的Context，认为是中介者类
/// 
/// 用MediatedBy修饰的类都被视为一个在routCommand中的显示器，它的content只有view的依赖绑定被注入到当前的会话
/// </summary>
[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class MediatedBy : System.Attribute
{
	/// <summary>
	/// 初始化MediatedBy
	/// </summary>
	/// <param name="mediatorType">Mediator class.</param>
	public MediatedBy (Type mediatorType)
	{
		// A view class may carry several of these attributes, one for each mediator type.
		this.MediatorType = mediatorType;
	}

	/// <summary>
	/// 传入Mediator的GET/SET访问器，为会话内部的注入提供一个类型分离
	/// </summary>
	/// <value>The type of the mediator.</value>
	public Type MediatorType {
		get ;set;
	}
}
