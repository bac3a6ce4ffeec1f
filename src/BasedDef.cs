/*
 * A base definition record that carries an integer Id; its ToString hands the object to
 * ObjectUtils.ToStringReflection.
 */
using LitJson;
using UnityEngine;

public class BasedDef
{
	public int Id
	{
		get;
		set;
	}

    public override string ToString()
    {
        return ObjectUtils.ToStringReflection(this);
    }
}
