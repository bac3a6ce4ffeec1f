using System;
using System.Collections.Generic;
using strange.examples.signals;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using Xunit;

// The StrangeIoC replacement (stubs/strange) through the game's EventCommand, EventCommandBinder, SignalsRoot and StrangeIocUtils.
public class StrangeTests
{
    public class Counter { public static int created; public Counter() { created++; } }

    public class Base
    {
        public readonly List<string> calls = new List<string>();
        [Inject] private Counter counter { get; set; }
        public Counter BaseCounter { get { return counter; } }
        [PostConstruct(1)] public void Late() { calls.Add("late"); }
    }

    public class Derived : Base
    {
        [Inject("named")] public Counter Named { get; set; }
        [PostConstruct] public void Early() { calls.Add("early:" + (BaseCounter != null && Named != null)); }
    }

    public class StartCmd : EventCommand
    {
        public static readonly List<StartCmd> ran = new List<StartCmd>();
        [Inject(ContextKeys.CONTEXT_VIEW)] public GameObject contextView { get; set; }
        [Inject] public Counter counter { get; set; }
        public override void Execute() { ran.Add(this); }
    }

    public class SpecContext : MVCSContext
    {
        public SpecContext(MonoBehaviour view) : base(view) { }

        protected override void mapBindings()
        {
            injectionBinder.Bind<Counter>().ToSingleton();
            commandBinder.Bind(ContextEvent.START).To<StartCmd>().Once();
            commandBinder.Bind("run").To<StartCmd>();
            mediationBinder.Bind<SpecView>().To<SpecMediator>();
        }
    }

    public class SpecRoot : ContextView { private void Awake() { context = new SpecContext(this); } }

    public class SpecView : View { [Inject] public IEventDispatcher dispatcher { get; set; } }

    public class SpecMediator : EventMediator
    {
        [Inject] public SpecView view { get; set; }
        public int registered, removed;
        public override void OnRegister() { registered++; }
        public override void OnRemove() { removed++; }
    }

    private static GameObject NewRoot() { var root = new GameObject("Root"); root.AddComponent<SpecRoot>(); return root; }

    private static GameObject NewView(string name, GameObject parent)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.AddComponent<SpecView>();
        return go;
    }

    [Fact]
    public void ContextStartRunsOnceCommandInjectedWithViewEventAndContextDispatcher()
    {
        UnityRuntime.Reset();
        StartCmd.ran.Clear();
        var root = NewRoot();

        Assert.Single(StartCmd.ran);
        var cmd = StartCmd.ran[0];
        Assert.Same(root, cmd.contextView);
        Assert.Same(StrangeIocUtils.GetContextDispatcher(), cmd.dispatcher);
        Assert.Same(StrangeIocUtils.GetInstance<Counter>(), cmd.counter);
        Assert.Equal(ContextEvent.START, cmd.evt.type);
        Assert.Same(cmd.evt, cmd.data);
        // The temporary IEvent binding is gone, and a Once binding does not run again.
        Assert.Throws<InjectionException>(() => StrangeIocUtils.GetInstance<IEvent>());
        cmd.dispatcher.Dispatch(ContextEvent.START);
        Assert.Single(StartCmd.ran);
    }

    [Fact]
    public void CommandKeyMatchesByEqualsAndEachDispatchGetsANewCommandWithItsData()
    {
        UnityRuntime.Reset();
        StartCmd.ran.Clear();
        NewRoot();
        var dispatcher = StrangeIocUtils.GetContextDispatcher();

        dispatcher.Dispatch(new string("run".ToCharArray()), 1);
        dispatcher.Dispatch("run", 2);

        Assert.Equal(3, StartCmd.ran.Count);
        Assert.NotSame(StartCmd.ran[1], StartCmd.ran[2]);
        Assert.Equal(1, StartCmd.ran[1].evt.data);
        Assert.Equal(2, StartCmd.ran[2].evt.data);
    }

    [Fact]
    public void ViewGetsOwnDispatcherAndOneMediatorComponentRegisteredOnceAndRemovedOnDestroy()
    {
        UnityRuntime.Reset();
        var root = NewRoot();
        var viewGo = NewView("A", root);
        var other = NewView("B", root).GetComponent<SpecView>();
        UnityRuntime.RunFrames(2);

        var view = viewGo.GetComponent<SpecView>();
        var mediator = viewGo.GetComponent<SpecMediator>();
        Assert.Same(view, mediator.view);
        Assert.Same(StrangeIocUtils.GetContextDispatcher(), mediator.dispatcher);
        Assert.NotSame(view.dispatcher, other.dispatcher);
        Assert.NotSame(mediator.dispatcher, view.dispatcher);
        Assert.Equal(1, mediator.registered);

        view.ShowVisible(false);
        Assert.False(viewGo.activeSelf);
        UnityEngine.Object.Destroy(viewGo);
        UnityRuntime.Tick();
        Assert.Equal(1, mediator.removed);
        Assert.Equal(0, other.GetComponent<SpecMediator>().removed);
    }

    [Fact]
    public void ViewAwakeBeforeAnyContextRegistersInStart()
    {
        UnityRuntime.Reset();
        Assert.Null(Context.firstContext);
        var viewGo = NewView("Early", null);
        Assert.Null(viewGo.GetComponent<SpecMediator>());

        NewRoot();
        UnityRuntime.RunFrames(2);

        Assert.Equal(1, viewGo.GetComponent<SpecMediator>().registered);
    }

    [Fact]
    public void TransientSingletonAndValueBindings()
    {
        var binder = new InjectionBinder();
        Counter.created = 0;
        binder.Bind<Counter>().ToSingleton();
        Assert.Equal(0, Counter.created);
        Assert.Same(binder.GetInstance<Counter>(), binder.GetInstance<Counter>());
        Assert.Equal(1, Counter.created);

        binder.Bind<Base>();
        Assert.NotSame(binder.GetInstance<Base>(), binder.GetInstance<Base>());

        // A value wins over ToSingleton, and a later binding shadows the earlier one.
        var value = new Counter();
        binder.Bind<Counter>().ToValue(value).ToSingleton();
        Assert.Same(value, binder.GetInstance<Counter>());
    }

    [Fact]
    public void NamedBindingLeavesUnnamedBindingAndUnbindAlone()
    {
        var binder = new InjectionBinder();
        binder.Bind<IEventDispatcher>().To<EventDispatcher>();
        binder.Bind<IEventDispatcher>().To<EventDispatcher>().ToSingleton().ToName("msg");

        Assert.Same(binder.GetInstance<IEventDispatcher>("msg"), binder.GetInstance<IEventDispatcher>("msg"));
        Assert.NotSame(binder.GetInstance<IEventDispatcher>(), binder.GetInstance<IEventDispatcher>());

        binder.Unbind<IEventDispatcher>();
        Assert.Throws<InjectionException>(() => binder.GetInstance<IEventDispatcher>());
        Assert.NotNull(binder.GetInstance<IEventDispatcher>("msg"));
    }

    [Fact]
    public void InjectsInheritedNonPublicAndNamedPropertiesThenPostConstructByPriority()
    {
        var binder = new InjectionBinder();
        var named = new Counter();
        binder.Bind<Counter>().ToSingleton();
        binder.Bind<Counter>().ToValue(named).ToName("named");
        binder.Bind<Derived>();

        var derived = binder.GetInstance<Derived>();

        Assert.Same(binder.GetInstance<Counter>(), derived.BaseCounter);
        Assert.Same(named, derived.Named);
        Assert.Equal(new[] { "early:True", "late" }, derived.calls);
    }

    [Fact]
    public void MissingBindingNamesTypeNameAndTarget()
    {
        var binder = new InjectionBinder();
        binder.Bind<Counter>().ToSingleton();

        var e = Assert.Throws<InjectionException>(() => binder.Inject(new Derived()));

        Assert.Contains(typeof(Counter).FullName, e.Message);
        Assert.Contains("named", e.Message);
        Assert.Contains("Derived.Named", e.Message);
    }

    [Fact]
    public void ListenerRemovedDuringDispatchStillRunsOnceFromTheSnapshot()
    {
        var dispatcher = new EventDispatcher();
        var heard = new List<string>();
        Action second = () => heard.Add("second");
        dispatcher.AddListener("k", (IEvent evt) => { heard.Add("first:" + evt.data); dispatcher.RemoveListener("k", second); });
        dispatcher.AddListener("k", second);

        dispatcher.Dispatch("k", 7);
        dispatcher.Dispatch("k");
        dispatcher.RemoveListener("absent", second);

        Assert.Equal(new[] { "first:7", "second", "first:" }, heard);
    }

    [Fact]
    public void SignalsRootBuildsTheGameContextAndMediatesItsViews()
    {
        UnityRuntime.Reset();
        // Saving on (an earlier game's StartCommand) would make the Model being built resolve itself again.
        ApplicationCmd.ifDisPatchSaveData = false;
        var root = new GameObject("ContextView") { tag = "ContextView" };
        root.AddComponent<SignalsRoot>();
        var viewGo = new GameObject("SystemUI");
        viewGo.transform.SetParent(root.transform);
        viewGo.AddComponent<SystemUIView>();
        // StartCommand turned saving on: static game state that a later test's new Model must not see.
        ApplicationCmd.ifDisPatchSaveData = false;

        // StartCommand ran on START; the mediator got the same singleton Model as StrangeIocUtils.
        Assert.NotNull(root.GetComponent<AudioManager>());
        var mediator = viewGo.GetComponent<SystemUIMediator>();
        Assert.Same(StrangeIocUtils.GetInstance<Model>(), mediator.model);
        Assert.Same(viewGo.GetComponent<SystemUIView>(), mediator.view);
    }
}
