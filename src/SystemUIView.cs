/*
 * Provides an injected dispatcher and an empty Init, with no behavior of its own.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class SystemUIView : View
{
    [Inject] public IEventDispatcher dispatcher { get; set; }

    internal void Init()
    {
    }
}
