/*
 * Renders an object as one brace-wrapped line of "name = value" pairs: its public instance fields
 * first, then its public instance properties that take no index arguments. Build appends to a
 * builder, and ToString returns what has been built so far. Each value goes through
 * ObjectUtils.NullSafeToString, so nulls print as "null" and collections as bracketed lists. A
 * second Build call appends a second copy, because neither the builder nor the pair counter is
 * reset.
 */
using System;
using System.Reflection;

internal class BeanWrapper
{
    private string kKeyFormat = "{0} = {1}";
    private System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
    private object _wrappedInstance;
    private int step = 0;
    public BeanWrapper(object obj)
    {
        _wrappedInstance = obj;
    }

    public void Build()
    {
        // GetType is called on the wrapped object, so a null object throws here.
        Type clazz = _wrappedInstance.GetType();

        strBuilder.Append("{");
        // Only the short type name is written, with no namespace, so a class Foo opens the text
        // with "{ Foo ".
        strBuilder.Append(String.Format(" {0} ", clazz.Name));

        //public instance fields
        FieldInfo[] fds = clazz.GetFields(BindingFlags.Instance | BindingFlags.Public);
        foreach (FieldInfo fd in fds)
        {
            string fieldName = fd.Name;
            // Each value is read from the wrapped instance at Build time, so later changes to the
            // object are not reflected in the text.
            object fieldVal = fd.GetValue(_wrappedInstance);
            AddString(fieldName, fieldVal);
        }
        //public instance properties
        PropertyInfo[] pds = clazz.GetProperties(BindingFlags.Instance | BindingFlags.Public);
        foreach (PropertyInfo pd in pds)
        {
            string fieldName = pd.Name;
            // Indexed properties (a string's or a list's indexer) take arguments: they are not listed.
            if (pd.GetIndexParameters().Length > 0) continue;
            object fieldVal = pd.GetValue(_wrappedInstance, null);
            AddString(fieldName, fieldVal);
        }

        strBuilder.Append("}");

    }

    private void AddString(string key, object val)
    {
        // ", " goes between pairs only, not before the first.
        if (step++ > 0) strBuilder.Append(", ");
        strBuilder.Append(String.Format(kKeyFormat, key, ObjectUtils.NullSafeToString(val)));
    }

    public override string ToString()
    {
        return strBuilder.ToString();
    }

}
