/*
 * A definition record that adds display text, experience and score rewards, and mesh image and
 * color values to BasedDef.
 */
using LitJson;
using UnityEngine;

public class BallDef : BasedDef
{
	public string DisplayValue
	{
		get;
		set;
	}
	public int RewardExp
	{
		get;
		set;
	}

	public int RewardScore
	{
		get;
		set;
	}
    public int meshImg
    {
        get;
        set;
    }
    public string meshColor
    {
        get;
        set;
    }
}
