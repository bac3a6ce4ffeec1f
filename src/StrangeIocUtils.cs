/*
 * Resolves instances from StrangeIoC's injection binder, reached through Context.firstContext cast
 * to CrossContext, either by type alone or by type and name. The context dispatcher is the
 * IEventDispatcher bound under ContextKeys.CONTEXT_DISPATCHER. Each call reads the first context
 * again, and nothing is cached.
 */
using UnityEngine;
using strange.framework.api;
using strange.extensions.injector.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.context.impl;

public class StrangeIocUtils
{
    /// <summary>
    /// Get an Instance of the Type.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T GetInstance<T>()
    {
        return _GetCrossContextInjectionBinder().GetInstance<T>();
    }

    public static T GetInstance<T>(object name)
    {
        return _GetCrossContextInjectionBinder().GetInstance<T>(name);
    }

    public static IEventDispatcher GetContextDispatcher()
    {
        return GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER);
    }

    public static CrossContext GetCrossContext()
    {
        // The first context must exist and be a CrossContext; otherwise this cast, or the binder
        // access in the private helper, throws.
        return (CrossContext)Context.firstContext;
    }

    private static ICrossContextInjectionBinder _GetCrossContextInjectionBinder()
    {
        return ((CrossContext)Context.firstContext).injectionBinder;
    }
}
