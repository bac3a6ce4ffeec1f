/*
 * Converts a value to a requested runtime type. Null stays null, and a value already of exactly
 * that type is returned as is. The targets int[], string[] and double[] are parsed from the
 * value's text as a LitJson array. Anything else goes through IConvertible.ToType. Other array
 * types, non-IConvertible values and unparsable JSON give null, the last after logging the error.
 * The generic overload casts the result to T.
 */
using LitJson;
using System;
using UnityEngine;


public class ConvertUtils
{
    public static object ConvertTo(object value, Type conversionType)
    {
        if (value == null)
        {
            return null;
        }

        // Only an exact type match returns early; a derived or interface target falls through, so
        // a List<int> requested as IList reaches the IConvertible check and gives null.
        if (value.GetType() == conversionType)
            return value;

        if (conversionType.IsArray)
        {
            return ToArray(value, conversionType);
        }

        IConvertible convert = value as IConvertible;
        if (convert == null)
        {
            return null;
        }

        // With a null format provider, an impossible conversion such as the text "abc" to int
        // throws instead of returning null.
        return convert.ToType(conversionType, null);
    }


    private static object ToArray(object value, Type type)
    {
        Type elementType;
        if (type == typeof(int[]))
        {
            elementType = typeof(int);
        }
        else if (type == typeof(string[]))
        {
            elementType = typeof(string);
        }
        else if (type == typeof(double[]))
        {
            elementType = typeof(double);
        }
        else
        {
            return null;
        }

        try
        {
            // Each element is converted through its JSON text by LitJsonUtils.ConvertTo, so the
            // text "[1,2,3]" requested as int[] yields three ints.
            JsonData json = JsonMapper.ToObject(value == null ? "[]" : value.ToString());
            if (json.IsArray)
            {
                Array array = Array.CreateInstance(elementType, json.Count);
                int i = 0;
                foreach (JsonData j in json)
                {
                    object convertedValue = LitJsonUtils.ConvertTo(j, elementType);
                    array.SetValue(convertedValue, i++);
                }
                return array;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

        return null;
    }


    /// <summary>
    /// Convert value to specific type
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="value"></param>
    /// <returns></returns>
    public static T ConvertTo<T>(object value)
    {
        // For a value type T, a null result makes the unboxing cast throw, as ConvertTo<int>(null)
        // does.
        return (T)ConvertTo(value, typeof(T));
    }
}
