// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (Invoke timers, coroutines).
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Components reach their transform, tag and lookups through the GameObject they belong to, and
    /// hand timers, coroutines and enable messages to UnityRuntime.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched too, unlike Unity's default, which skips inactive
            // objects.
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components)
                    if (!c.destroyed && c is T found) return found;
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                var b = this as MonoBehaviour;
                if (b != null && b.awoken && !b.destroyed && gameObject.activeInHierarchy)
                    UnityRuntime.Call(b, value ? "OnEnable" : "OnDisable", 0, null);
            }
        }

        internal bool isActiveAndEnabled { get { return m_Enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { UnityRuntime.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { UnityRuntime.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { UnityRuntime.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { UnityRuntime.CancelInvoke(this, methodName); }

        public bool IsInvoking(string methodName) { return UnityRuntime.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return UnityRuntime.StartCoroutine(this, routine); }
    }
}
