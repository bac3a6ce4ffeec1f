/*
 * Wraps a parsed LitJson object and reads the DefaultLocale and ServerUrl entries by key through
 * Get<T>, which casts the JSON value to the requested type.
 */
using UnityEngine;

public class GameProperties
{
	private LitJson.JsonData properties;
	public GameProperties(LitJson.JsonData properties) 
	{
		this.properties = properties;
	}
	public string DefaultLocale
	{
		get	{
			return Get<string>("DefaultLocale");			
		}
	}
	public string ServerUrl
	{
		get	{
			return Get<string>("ServerUrl");
		}
	}
	/// <summary>
	/// Only string, int and long have casts here. For any other T, rst stays null before the final
	/// cast.
	/// </summary>
	private T Get<T>(string key) 
	{
		object rst = null;
		if (typeof(string) == typeof(T)) 
		{
			rst = (string)properties[key];
		} 
		else if (typeof(int) == typeof(T)) 
		{
			rst = (int)properties[key];
		}
		else if (typeof(long) == typeof(T))
		{
			rst = (long)properties[key];
		}
		return (T)rst;
	}
}
