using UnityEngine;

/// <summary>
/// Marks a method.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Method)]
public class Deconstruct : System.Attribute
{

}
