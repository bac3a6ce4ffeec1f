/*
 * Attribute that marks a class with the interface it binds to, an injection scope and an optional
 * name. A class may carry several, and subclasses inherit them. Scope defaults to SINGLE_CONTEXT
 * only in the constructors that take an interface and no name.
 */
using System;
using strange.extensions.injector.api;

/// <summary>
/// 标记类里面的默认接口，以及单例还是瞬时类的例子.
/// 
/// 想要表示接口和具体类之间的直接联系。
/// </summary>
[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class Implements : System.Attribute
{
	/// <summary>
	/// DefaultInterface and Name stay null, and Scope keeps the enum's default value.
	/// </summary>
	public Implements ()
	{
	}
	public Implements (InjectionBindingScope scope)
	{
		this.Scope = scope;
	}

	public Implements (Type defaultInterface, InjectionBindingScope scope = InjectionBindingScope.SINGLE_CONTEXT)
	{
		this.DefaultInterface = defaultInterface;
		this.Scope = scope;
	}

	public Implements (InjectionBindingScope scope,object name)
	{
		this.Scope = scope;
		this.Name = name;
	}

	public Implements (Type defaultInterface,InjectionBindingScope scope,object name)
	{
		this.DefaultInterface = defaultInterface;
		this.Name = name;
		this.Scope = scope;
	}

	public object Name {
		get ;set ;
	}

	public Type DefaultInterface {
		get;set;
	}

	public InjectionBindingScope Scope {
		get;set;
	}
}
