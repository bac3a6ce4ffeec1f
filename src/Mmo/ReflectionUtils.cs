/*
 * Reflection helpers: fetching the first custom attribute of a type, and visiting a type's public
 * methods or fields that pass a caller-supplied filter.
 */
using System;
using System.Reflection;

namespace Mmo
{
    public static class ReflectionUtils
    {
        public static T GetCustomAttribute<T>(MemberInfo element, bool inherit = false)
        {
            // When several attributes match, only the first in the returned array is used; no
            // match yields default(T), which is null for attribute classes.
            object[] attributes = element.GetCustomAttributes(typeof(T), inherit);

            if (attributes != null && attributes.Length > 0)
            {
                return (T)attributes[0];
            }

            return default(T);
        }

        public delegate void MethodCallback(MethodInfo m);

        public delegate bool MethodFilter(MethodInfo m);

        public static void DoWithMethods(Type c, MethodCallback mc, MethodFilter mf)
        {
            // GetMethods() with no flags returns public instance and static methods, including
            // inherited ones.
            MethodInfo[] methods = c.GetMethods();
            foreach (MethodInfo method in methods)
            {
                // The callback runs only for members the filter accepts, in reflection's array
                // order.
                if (mf(method))
                {
                    mc(method);
                }
            }
        }

        public delegate void FieldCallback(FieldInfo f);

        public delegate bool FieldFilter(FieldInfo f);

        public static void DoWithFields(Type c, FieldCallback fc, FieldFilter ff)
        {
            FieldInfo[] fields = c.GetFields();
            foreach (FieldInfo field in fields)
            {
                if (ff(field))
                {
                    fc(field);
                }
            }
        }
    }
}
