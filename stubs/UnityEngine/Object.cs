// Stand-in for the Unity engine: Object (identity, destroyed-is-null, deferred Destroy, Instantiate deep clone, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool destroyed;

        public string name
        {
            get { var c = this as Component; return c != null && (object)c.m_GameObject != null ? c.m_GameObject.name : m_Name; }
            set { var c = this as Component; if (c != null && (object)c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value; }
        }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { UnityRuntime.QueueDestroy(obj); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in UnityRuntime.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = (T)Clone(original);
            var t = clone is GameObject g ? g.transform : clone is Component c ? c.transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }

        // A GameObject (or a Component's GameObject) is cloned with its whole hierarchy; other objects are copied field by field.
        private static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) { var copy = (Object)original.MemberwiseClone(); copy.destroyed = false; return copy; }
            var map = new Dictionary<Object, Object>();
            var rootGo = CloneTree(srcGo, null, map);
            rootGo.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            if (!rootGo.isPrefab) UnityRuntime.ActiveChanged(rootGo, false);
            return map[original];
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            var st = src.transform; var t = go.transform;
            map[st] = t;
            t.m_Parent = parent;
            if (parent != null) parent.children.Add(t);
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
            ((RectTransform)t).pivot = ((RectTransform)st).pivot;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = n;
                go.Attach(n, false);
            }
            foreach (var child in st.children.ToArray())
                if (!child.gameObject.destroyed) CloneTree(child.gameObject, t, map);
            return go;
        }

        // Fields are shallow-copied as Unity serializes them: every field of the stand-in's own components, the public
        // fields of scripts; Object references inside the cloned hierarchy (also in arrays and lists) point to the clones.
        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            var own = typeof(Object).Assembly;
            // Private script fields marked SerializeField are not copied here, although Unity
            // serializes and so clones them. Fields holding serializable classes or lists of
            // non-Object items keep the same reference in both copies, while Unity gives the clone
            // its own copy.
            for (var type = src.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (type.Assembly == own || (f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))))
                        f.SetValue(dst, Remap(f.GetValue(src), map));
            if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
        }

        private static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v?.GetType();
            if (v is Array a && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && type.IsGenericType && typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0]))
            {
                var n = (IList)Activator.CreateInstance(type);
                foreach (var x in l) n.Add(Remap(x, map));
                return n;
            }
            return v;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
