/*
 * Null-tolerant equality and string helpers. NullSafeEquals treats two nulls as equal and compares
 * two arrays element by element through EqualsArray. EqualsArray calls back into NullSafeEquals
 * for each element, so nested arrays compare by content. NullSafeToString returns strings and
 * primitives directly and renders other enumerables as bracketed lists via CollectionUtils.
 * ToStringReflection hands the object to BeanWrapper for a dump of its fields and properties.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectUtils
{
    /// <summary>
    /// Null Safe Equals
    /// </summary>
    /// <param name="obj1"></param>
    /// <param name="obj2"></param>
    /// <returns></returns>
    public static bool NullSafeEquals(object obj1, object obj2)
    {
        if (obj1 == null && obj2 == null)
        {
            return true;
        }
        else if (obj1 == null || obj2 == null)
        {
            return false;
        }
        else
        {
            // Both sides must be arrays; an array compared with a List of the same items falls to
            // Equals and gives false.
            if (obj1.GetType().IsArray && obj2.GetType().IsArray)
            {
                return EqualsArray((Array)obj1, (Array)obj2);
            }
            else
            {
                return obj1.Equals(obj2);
            }
        }
    }

    /// <summary>
    /// Array Equals
    /// </summary>
    /// <param name="array1"></param>
    /// <param name="array2"></param>
    /// <returns></returns>
    public static bool EqualsArray(Array array1, Array array2)
    {
        if (array1 == null && array2 == null)
        {
            return true;
        }
        else if (array1 == null || array2 == null)
        {
            return false;
        }
        else if (array1.Length != array2.Length)
        {
            return false;
        }
        else
        {        
            // Elements are compared as boxed values, so new int[]{1, 2} equals new object[]{1, 2}
            // even though the array types differ.
            for (int i = 0; i < array1.Length; i++)
            {
                //用一个一个元素比较
                if (!NullSafeEquals(array1.GetValue(i), array2.GetValue(i)))
                {
                    return false;
                }
            }

            return true;
        }
    }

    private static string NULL_STRING = "null";

    /// <summary>
    /// null safe object to string
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="nullAsStr"></param>
    /// <returns></returns>
    public static string NullSafeToString(object obj, bool nullAsStr = true)
    {
        if (obj == null)
        {
            return nullAsStr ? NULL_STRING : null;
        }
        else
        {
            // Tested before IEnumerable, since a string would otherwise be listed character by
            // character.
            if (obj.GetType() == typeof(string))
            {
                return (string)obj;
            }

            if (obj.GetType().IsPrimitive)
            {
                return obj.ToString();
            }

            IEnumerable enumerable = obj as IEnumerable;
            if (enumerable != null)
            {
                // A Dictionary<K,V> goes through this IEnumerable overload, so {a:1, b:2} prints
                // as "[[a, 1],[b, 2]]" from each pair's ToString.
                return CollectionUtils.ToString(enumerable, ",");
            }

            return obj.ToString();
        }
    }

    /// <summary>
    /// Lists public instance fields and properties. Example: "{ Foo x = 1, y = null}".
    /// </summary>
    public static string ToStringReflection(object obj)
    {
        BeanWrapper bean = new BeanWrapper(obj);
        bean.Build();
        return bean.ToString();
    }

}
