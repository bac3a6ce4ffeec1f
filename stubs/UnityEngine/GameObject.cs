// Stand-in for the Unity engine: GameObject (components, active state, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal readonly bool isPrefab;
        private readonly Transform m_Transform;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, UnityRuntime.prefabDepth > 0) { }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            m_Transform = new RectTransform();
            Attach(m_Transform, false);
            if (!prefab) UnityRuntime.objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            UnityRuntime.ActiveChanged(this, was);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        // Matches by assignability; a missing concrete Unity component (Image, Text, Rigidbody, ...) is added, but never
        // Button, Component/Behaviour/MonoBehaviour, an abstract type, or a script of the game or a third party.
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // Unity's GetComponent never adds a component and returns null on a miss, whereas this
            // stub creates the missing component when these conditions hold.
            bool add = type.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                && type != typeof(Button) && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
            return add ? AddComponent(type) : null;
        }

        public T GetComponentInChildren<T>()
        {
            var found = Collect(typeof(T), false, true);
            return found.Count > 0 ? (T)(object)found[0] : default(T);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, includeInactive, false).ToArray(); }

        internal List<Component> Collect(Type type, bool includeInactive, bool firstOnly)
        {
            var found = new List<Component>();
            var stack = new Stack<GameObject>();
            stack.Push(this);
            while (stack.Count > 0 && !(firstOnly && found.Count > 0))
            {
                var go = stack.Pop();
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
                var children = go.transform.children;
                for (int i = children.Count - 1; i >= 0; i--) stack.Push(children[i].gameObject);
            }
            return found;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
            var c = (Component)Activator.CreateInstance(componentType);
            Attach(c, true);
            return c;
        }

        // Links a component; a script on a live, active object gets Awake then OnEnable at once.
        internal void Attach(Component c, bool lifecycle)
        {
            c.m_GameObject = this;
            components.Add(c);
            var b = c as MonoBehaviour;
            if (b == null || isPrefab) return;
            UnityRuntime.behaviours.Add(b);
            if (lifecycle && activeInHierarchy) UnityRuntime.Wake(b);
        }

        public static GameObject Find(string name)
        {
            var path = name.Trim('/').Split('/');
            foreach (var go in UnityRuntime.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != path[0]) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                var t = go.transform;
                for (int i = 1; i < path.Length && t != null; i++) t = t.FindChild(path[i], false);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // A miss creates a root object with that tag and name, as the scene would hold it; "MainCamera" gets a Camera.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in UnityRuntime.objects)
                if (!go.destroyed && go.m_Tag == tag && go.activeInHierarchy) return go;
            // In Unity a tag with no active object gives null, and no object is created.
            var made = new GameObject(tag, false) { tag = tag };
            if (tag == "MainCamera") made.AddComponent<Camera>();
            return made;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public void SendMessage(string methodName) { Send(methodName, null, false); }

        public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

        internal void Send(string methodName, object value, bool hasValue)
        {
            // Active state is not checked here, so scripts on inactive objects still receive the
            // message, unlike Unity, which sends no message to an inactive object.
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed)
                    received |= hasValue ? UnityRuntime.Call(b, methodName, 1, value) || UnityRuntime.Call(b, methodName, 0, null)
                        : UnityRuntime.Call(b, methodName, 0, null) || UnityRuntime.Call(b, methodName, 1, null);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
