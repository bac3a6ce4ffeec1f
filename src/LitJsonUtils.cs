/*
 * Bridges LitJson's JsonData to ConvertUtils through each value's text. ToInt32 and ConvertTo
 * convert jd.ToString() to the target type. CopyProperties sets each writable public property of
 * the target whose name matches a key of a JSON object, converted to that property's type.
 * RegisterCustomImporter lets LitJson's mapper accept numbers for string members and numeric
 * strings for int, long and double members.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Reflection;

public class LitJsonUtils
{

    public static int ToInt32(JsonData jd)
    {
        if (jd == null)
        {
            // Throws for null where ConvertTo returns null.
            throw new NullReferenceException("LitJsonUtils.ToInt32");
        }
        // The JSON number 42 and the JSON string "42" both give 42; non-numeric text throws from
        // the conversion.
        return ConvertUtils.ConvertTo<int>(jd.ToString());
    }


    public static object ConvertTo(JsonData jd, Type elementType)
    {
        if (jd == null)
        {
            return null;
        }
        return ConvertUtils.ConvertTo(jd.ToString(), elementType);
    }

    public static void CopyProperties(JsonData source, object target, bool ignoreCase = true)
    {
        if (source == null || target == null)
            return;

        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
        if (ignoreCase)
        {
            flags |= BindingFlags.IgnoreCase;
        }

        //Type of the given target.
        Type clazzTarget = target.GetType();

        //copy for fields in Dictionary<Key,Value>
        foreach (var propertyName in source.Keys)
        {
            if (propertyName!= null)
            {
                // With ignoreCase, a key "name" sets a property Name; keys with no writable
                // matching property are skipped.
                PropertyInfo targetPd = clazzTarget.GetProperty(propertyName, flags);
                if (targetPd != null && targetPd.CanWrite)
                {
                    // Nested objects and arrays are converted from their JSON text, so only the
                    // array types ConvertUtils knows can take them.
                    object val = ConvertTo(source[propertyName], targetPd.PropertyType);
                    targetPd.SetValue(target, val, null);
                }
            }
        }
    }


    /// <summary>
    /// The importers are registered in LitJson's global mapper, so they affect every later
    /// JsonMapper.ToObject call in the process.
    /// </summary>
    public static void RegisterCustomImporter()
    {
        JsonMapper.RegisterImporter<int,string>(n => ConvertUtils.ConvertTo<string>(n));
        JsonMapper.RegisterImporter<long, string>(n => ConvertUtils.ConvertTo<string>(n));
        JsonMapper.RegisterImporter<double, string>(n => ConvertUtils.ConvertTo<string>(n));

        JsonMapper.RegisterImporter<string, double>(s => ConvertUtils.ConvertTo<double>(s));
        JsonMapper.RegisterImporter<string, int>(s => ConvertUtils.ConvertTo<int>(s));
        JsonMapper.RegisterImporter<string, long>(s => ConvertUtils.ConvertTo<long>(s));
    }
}
