using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class CollectionUtils
{
    /// <summary>
    /// Returns an array containing the given collection elements,
    /// in the same order as in the collection.
    /// </summary>
    /// <param name="c">collection of class</param>
    /// <param name="elementType">Element type of array</param>
    /// <returns>array containing the elements of the collection</returns>
    public static object ToArray(ICollection c, Type elementType)
    {
        // A null collection gives null, not an empty array. Each element is converted to
        // elementType.
        if (c == null)
        {
            return null;
        }

        Array array = Array.CreateInstance(elementType, c.Count);
        int i = 0;
        foreach (object value in c)
        {
            array.SetValue(ConvertUtils.ConvertTo(value, elementType), i++);
        }
        return array;
    }


    public static T Find<T>(IEnumerable<T> list, Predicate<T> predicate)
    {
        // A null list returns default(T) before the predicate is checked.
        if (list == null)
        {
            return default(T);
        }
        if (predicate == null)
        {
            throw new ArgumentNullException("predicate");
        }
        foreach (T t in list)
        {
            if (predicate(t))
            {
                return t;
            }
        }
        return default(T);
    }


    /// <summary>
    /// A null input gives null. Each element is cast to K, and an element of another type throws
    /// InvalidCastException.
    /// </summary>
    public static IList<T> Collect<K,T>(IEnumerable c, TransformerFunc<K, T> transformer)
    {
        if (c == null)
        {
            return null;
        }

        IList<T> result = new List<T>();

        foreach (K k in c)
        {
            result.Add(transformer(k));
        }

        return result;
    }

    /// <summary>
    /// A null input gives null. Each element is passed to the transformer in order.
    /// </summary>
    public static IList<T> Collect<K,T>(IEnumerable<K> c, TransformerFunc<K, T> transformer)
    {
        if (c == null)
        {
            return null;
        }

        IList<T> result = new List<T>();

        foreach (K k in c)
        {
            result.Add(transformer(k));
        }

        return result;
    }

    /// <summary>
    /// IDictionary To String
    /// </summary>
    /// <param name="dict"></param>
    /// <param name="gap"></param>
    /// <returns></returns>
    public static string ToString(IDictionary dict, string gap = ",")
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("[");
        foreach (DictionaryEntry entry in dict)
        {
            // Length over 1 means something follows "[", so the separator goes only between items.
            if (sb.Length > 1) sb.Append(gap);
            sb.Append(entry.Key).Append("=").Append(entry.Value);
        }
        sb.Append("]");
        return sb.ToString();
    }

    /// <summary>
    /// IEnumerable To String
    /// </summary>
    /// <param name="e"></param>
    /// <param name="gap"></param>
    /// <returns></returns>
    public static string ToString(IEnumerable e, string gap = ",")
    {
        if (e == null) return "null";
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("[");
        foreach (var o in e)
        {
            if (sb.Length > 1) sb.Append(gap);
            sb.Append(o);
        }
        sb.Append("]");
        return sb.ToString();
    }
}
