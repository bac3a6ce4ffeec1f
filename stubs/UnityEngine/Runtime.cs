// Stand-in for the Unity engine: the player loop (lifecycle messages, Invoke timers, coroutines, deferred Destroy) run by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
        internal int frame;
    }

    public class AsyncOperation : YieldInstruction
    {
        private volatile bool m_Done;
        internal System.Threading.Tasks.Task task;

        public bool isDone { get { return m_Done; } internal set { m_Done = value; } }
    }

    // The host's frame loop. Single-threaded: every callback runs on the thread that calls Tick.
    public static class UnityRuntime
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float repeat;
            public int frame;
            public bool cancelled;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static int prefabDepth;
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static int frameCount;
        private static double elapsed;

        public static float FixedStep { get; set; } = 1f / 60f;

        public static void Reset()
        {
            foreach (var go in objects.OrderBy(g => g.transform.parent == null ? 0 : 1).ToArray()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            prefabDepth = 0;
            frameCount = 0;
            elapsed = 0;
            Time.time = Time.deltaTime = 0f;
            Input.Reset();
            GUI.Reset();
            Physics.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
        }

        // One frame: pending Start, the physics step, Update, due Invokes, coroutine steps, OnGUI, then the Destroys of the frame.
        public static void Tick()
        {
            frameCount++;
            elapsed += FixedStep;
            // Time moves on by FixedStep each frame, however much real time passes, so deltaTime
            // never changes; in Unity it is the measured length of the frame.
            Time.deltaTime = FixedStep;
            Time.time = (float)elapsed;
            Input.BeginFrame();
            var snapshot = behaviours.ToArray();
            foreach (var b in snapshot)
                if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", 0, null); }
            // The physics step runs exactly once per Tick with the same FixedStep, whereas Unity
            // runs its fixed step zero or more times per frame, as real time requires.
            Physics.Step(FixedStep);
            foreach (var b in snapshot)
                if (b.started && b.isActiveAndEnabled) Call(b, "Update", 0, null);
            RunInvokes();
            // A coroutine ends here only when its owner is destroyed, whereas Unity also stops a
            // behaviour's coroutines when its GameObject is deactivated, which this loop does not
            // check.
            foreach (var co in coroutines.ToArray())
                if (co.owner.destroyed) co.done = true;
                else if (co.frame < frameCount) Step(co);
            coroutines.RemoveAll(co => co.done);
            GUI.BeginFrame();
            // OnGUI runs once per frame here, while Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            foreach (var b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Call(b, "OnGUI", 0, null);
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Tick(); }

        public static void RunSeconds(float s) { RunFrames((int)Math.Ceiling(s / FixedStep - 1e-4)); }

        // A physics message (OnCollisionEnter, OnTrigger...) to the scripts of a live, active object.
        internal static void Deliver(GameObject target, string message, object arg)
        {
            if (target.destroyed || !target.activeInHierarchy) return;
            foreach (var c in target.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Call(b, message, 1, arg);
        }

        // Finds a method by name with argc parameters, any visibility, from the most-derived class up; cached per type.
        internal static MethodInfo Method(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (!methods.TryGetValue(key, out var found))
            {
                for (var t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc);
                methods[key] = found;
            }
            return found;
        }

        // Calls the method if the script has it; an exception is logged (Debug.LogError with the exception) and the loop goes on.
        internal static bool Call(MonoBehaviour b, string name, int argc, object arg)
        {
            var m = Method(b.GetType(), name, argc);
            if (m == null) return false;
            object[] args = null;
            if (argc == 1)
            {
                var p = m.GetParameters()[0].ParameterType;
                args = new[] { arg == null && p.IsValueType ? Activator.CreateInstance(p) : arg };
            }
            try { m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogError(e); }
            return true;
        }

        internal static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake", 0, null);
            if (b.m_Enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", 0, null);
        }

        // Sends Awake/OnEnable or OnDisable through the subtree when its activeInHierarchy changed.
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.isPrefab || go.destroyed || go.activeInHierarchy == wasActive) return;
            Propagate(go, !wasActive);
        }

        private static void Propagate(GameObject go, bool active)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                if (active && !b.awoken) Wake(b);
                else if (b.awoken && b.m_Enabled) Call(b, active ? "OnEnable" : "OnDisable", 0, null);
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.m_ActiveSelf) Propagate(child.gameObject, active);
        }

        // Whether the object or one of its parents is to be destroyed at the end of this frame.
        internal static bool IsDestroying(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.m_Parent)
                if (pendingDestroy.Contains(t.gameObject)) return true;
            return false;
        }

        internal static void QueueDestroy(Object o)
        {
            if (o != null && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (!go.isPrefab && go.activeInHierarchy) Propagate(go, false);
                DestroyTree(go);
                go.transform.m_Parent?.children.Remove(go.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.m_Enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", 0, null);
                    Call(b, "OnDestroy", 0, null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (!(o is Component)) o.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy", 0, null);
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { target = b, method = method, time = elapsed + time, repeat = repeat, frame = frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            foreach (var e in invokes)
                if (ReferenceEquals(e.target, b) && (method == null || e.method == method)) e.cancelled = true;
            invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour b, string method)
        {
            return invokes.Any(e => !e.cancelled && ReferenceEquals(e.target, b) && e.method == method);
        }

        // Runs the timers that are due, in time order; an Invoke made in this frame waits for the next one.
        private static void RunInvokes()
        {
            foreach (var e in invokes.Where(e => e.frame < frameCount && e.time <= elapsed + 1e-4).OrderBy(e => e.time).ToArray())
            {
                if (e.cancelled) continue;
                if (e.target.destroyed) { e.cancelled = true; continue; }
                if (e.repeat > 0f) e.time += e.repeat;
                else e.cancelled = true;
                if (!Call(e.target, e.method, 0, null))
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        // Resumes a coroutine once what it waits for is done: null (a frame), an AsyncOperation, another Coroutine;
        // a yielded IEnumerator runs nested at once. A web request in flight is waited for (up to 10 s), so that its
        // reply arrives in the next frame whatever the frames' real duration.
        private static void Step(Coroutine co)
        {
            if (co.wait is AsyncOperation op && !op.isDone && !(op.task != null && op.task.Wait(TimeSpan.FromSeconds(10)))) return;
            if (co.wait is Coroutine other && !other.done) return;
            co.wait = null;
            co.frame = frameCount;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); break; }
                if (!more) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Any value other than an AsyncOperation or an unfinished Coroutine is dropped at
                // the next Step, so it holds the coroutine for one frame only; in Unity a
                // WaitForSeconds holds it for its set time.
                co.wait = top.Current;
                return;
            }
            co.done = true;
        }
    }
}
