using UnityEngine;

/// <summary>
/// Marks a constructor.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Constructor)]
public class Construct : System.Attribute
{

}
