using System;
using System.Collections;
using System.Reflection;

public class BeanUtils
{
    /// <summary>
    /// Copy the property values of the given source bean into the given target bean.
    /// Support Dictionary<Key,Value>.
    /// </summary>
    /// <param name="source">the source bean</param>
    /// <param name="target">the target bean</param>
    /// <param name="ignoreCase">ignore property name case</param>
    public static void CopyProperties(object source, object target, bool ignoreCase = true)
    {
        // A null on either side does nothing.
        if (source == null || target == null)
            return;

        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
        if (ignoreCase)
        {
            // With this flag, a source property "Name" can fill a target property "name".
            flags |= BindingFlags.IgnoreCase;
        }

        //Type of the given source.
        Type clazzSource = source.GetType();
        //Type of the given target.
        Type clazzTarget = target.GetType();

        //copy for object properties
        PropertyInfo[] sourcePds = clazzSource.GetProperties();
        foreach (PropertyInfo sourcePd in sourcePds)
        {
            // Only public readable source properties with a writable target of the same name are
            // copied. Values are converted to the target's type, and an unconvertible value
            // becomes null.
            if (sourcePd.CanRead)
            {
                PropertyInfo targetPd = clazzTarget.GetProperty(sourcePd.Name, flags);
                if (targetPd != null && targetPd.CanWrite)
                {
                    object val = ConvertUtils.ConvertTo(sourcePd.GetValue(source, null), targetPd.PropertyType);
                    targetPd.SetValue(target, val, null);
                }
            }
        }

        //copy for fields in Dictionary<Key,Value>
        IDictionary fields = source as IDictionary;
        // A dictionary source also copies its string keys as property names, so only string keys
        // are used.
        if (fields != null)
        {
            foreach (var kv in fields.Keys)
            {
                string fieldName = kv as string;
                if (fieldName != null)
                {
                    PropertyInfo targetPd = clazzTarget.GetProperty(fieldName, flags);
                    if (targetPd != null && targetPd.CanWrite)
                    {
                        object val = ConvertUtils.ConvertTo(fields[kv], targetPd.PropertyType);
                        targetPd.SetValue(target, val, null);
                    }
                }

            }
        }
    }
}
