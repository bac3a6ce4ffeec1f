using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;

public class TestContext : SignalsContext
{
    //Unity doesn't know about this constructor; TestRootView calls it in its Awake
    public TestContext(MonoBehaviour view) : base(view)
    {
    }

    public TestContext(MonoBehaviour view, strange.extensions.context.api.ContextStartupFlags flags)
        : base(view, flags)
    {
    }

    /// 【*】注入连接各级部件
    protected override void mapBindings()
    {
        base.mapBindings();
        mediationBinder.Bind<I18nFooView>().To<I18nFooMediator>();
        // Everything resolved from this context shares one GSLogReportTests instance.
        injectionBinder.Bind<GSLogReportTests>().ToSingleton();
    }

    /// 【**】最先执行的Command
    protected override void postBindings()
    {
        base.postBindings();
        // The GM command "ads" runs this context's GSLogReportTests.
        injectionBinder.GetInstance<Ball2kPlayerGmCommands>().GSLogReportTests = injectionBinder.GetInstance<GSLogReportTests>();
    }
}
