/*
 * Creates the TestContext in Awake, passing this view as its root.
 */
using strange.extensions.context.impl;
using UnityEngine;

public class TestRootView : ContextView
{
    void Awake()
    {
        context = new TestContext(this);
    }
}
