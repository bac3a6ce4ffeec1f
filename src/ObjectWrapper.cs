/*
 * Holds a reference to a given object and returns it unchanged through WrappedInstance.
 */
using LitJson;

internal class ObjectWrapper
{
    private object _wrappedInstance;

    public ObjectWrapper(object obj)
    {
        this._wrappedInstance = obj;
    }

    public object WrappedInstance { get { return _wrappedInstance; } }

    public void getPropertyDescriptors()
    {
    }

}

internal class BeanPlaceholder
{
}
