using System;

/// <summary>
/// 标记属性，用于依赖注入解析。
/// 
///标记的项目将会有容纳其相关的类型/命名目标的实例注入和正在构建的类型的注入方法。
/// </summary>
[AttributeUsage (AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class Inject : System.Attribute
{
	
	public Inject()
	{
		
	}

	/// <summary>
	/// The name selects between several bindings of the same type. The parameterless form leaves it
	/// null.
	/// </summary>
	public Inject(object name)
	{
		this.name = name;
	}

	/// <summary>
	/// 修饰属性
	/// </summary>
	/// <value>The name.</value>
	public object name{ get; set;}
}
