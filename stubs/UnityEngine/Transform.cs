// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, Find creating missing children, positions).
using System.Collections.Generic;

namespace UnityEngine
{
    // World values follow the parent chain by translation and scale; rotations are Euler angles that add up.
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                m_LocalScale = p == null ? scale : Div(scale, p.lossyScale);
            }
            UnityRuntime.ActiveChanged(gameObject, was);
        }

        // Finds a direct child by name, or walks an "a/b/c" path; a missing child is created (it stands in for the scene).
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                t = t.FindChild(part, true);
            return t;
        }

        internal Transform FindChild(string n, bool create)
        {
            foreach (var c in children)
                if (c.gameObject.name == n && !c.gameObject.destroyed) return c;
            if (!create) return null;
            var go = new GameObject(n, gameObject.isPrefab);
            go.transform.m_Parent = this;
            children.Add(go.transform);
            return go.transform;
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + Mul(m_Parent.lossyScale, m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : Div(value - m_Parent.position, m_Parent.lossyScale); }
        }

        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        /// <summary>
        /// In Unity lossyScale is public, but here it is internal, so scripts cannot read it.
        /// </summary>
        internal Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Mul(m_Parent.lossyScale, m_LocalScale); } }

        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : Quaternion.Euler(m_Parent.rotation.euler + m_LocalRotation.euler); }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Euler(value.euler - m_Parent.rotation.euler); }
        }

        public Vector3 localEulerAngles { get { return m_LocalRotation.euler; } set { m_LocalRotation = Quaternion.Euler(value); } }

        /// <summary>
        /// The translation is added in world space, ignoring this transform's rotation, whereas
        /// Unity's Translate(Vector3) moves along the object's own local axes by default.
        /// </summary>
        public void Translate(Vector3 translation) { position = position + translation; }

        public void Rotate(Vector3 eulers) { m_LocalRotation = Quaternion.Euler(m_LocalRotation.euler + eulers); }

        private static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        // A zero scale leaves that axis as it is, rather than dividing by zero.
        private static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
        }
    }

    // Every object's transform is a RectTransform whose anchors sit together at the parent's centre.
    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera is ignored: the result is the screen point minus the rect's world
            // position, with no scale or rotation, and true is always returned, whereas Unity
            // projects through the camera onto the rectangle's plane and returns false when it
            // misses.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
