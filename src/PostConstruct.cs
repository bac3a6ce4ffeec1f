using System;

/// <summary>
/// 为注入注解构造方法
/// 
/// 为构造类做前后文显著的注解，无论如何有一些被类相关的注入注解重载。
/// 当构造完成注入解析的命令时，跟新设置所有Date属性.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class PostConstruct : System.Attribute
{

	
	/// <summary>
	/// Methods only. The parameterless form leaves priority at 0, which is the highest priority, so
	/// such methods run before those given 1 or higher.
	/// </summary>
	public PostConstruct()
	{	
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PostConstruct"/> class.
	/// </summary>
	/// <param name="priority">Priority.</param>
	public PostConstruct(int priority)
	{
		this.priority = priority;
	}


	/// <summary>
	/// The priority for this PostConstructor, with 0 being the highest priority.
	/// For instance, put a priority of 0 on the constructor that fires right away, and then
	/// priorities of 1 and 2 on constructors that need to wait for earlier ones.
	/// </summary>
	/// <value>The priority.</value>
	public int priority {
		get;set;
	}
}
