using System;

/// <summary>
/// 标记中介类  比如background的中介类 
/// 
/// Mediator context hint -- tag the Mediator you are creating with this class, with the type it will mediate.
/// context MediatorMap will find the correct Mediator using this class.
/// </summary>
[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
public class Mediates : System.Attribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="Mediates"/> class.
	/// </summary>
	/// <param name="viewType">View class.</param>
	public Mediates (Type viewType)
	{
		// Mediator classes only, and one per class. The MediatorMap reads ViewType to pair this
		// mediator with its view.
		this.ViewType = viewType;
	}

	/// <summary>
	/// The type of View that the Mediator handles (Get & Set).
	/// </summary>
	/// <value>The type of the view.</value>
	public Type ViewType {
		get ;set;
	}
}
