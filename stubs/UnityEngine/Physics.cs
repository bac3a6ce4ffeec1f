// Stand-in for the Unity engine's physics: a plain step that the frame loop runs before Update, in the board's plane (x, y).
// A Rigidbody with useGravity, not kinematic and not asleep, on an active object that is not being destroyed, falls straight
// down under gravity and comes to rest on the highest collider below it: a SphereCollider's circle (radius × the object's
// scale) or a BoxCollider's box. At a new contact OnCollisionEnter goes to both objects. A trigger collider and another
// collider, one of them on a Rigidbody's object, get OnTriggerEnter when they come to overlap, OnTriggerStay each step while
// they do and OnTriggerExit when they part. No rolling, bouncing, friction or forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }

    public sealed class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Collision
    {
        internal Collision(Collider collider) { this.collider = collider; }

        public Collider collider { get; }

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    // Forces are not simulated; MovePosition moves the transform.
    public sealed class Rigidbody : Component
    {
        internal bool asleep;
        internal float fallSpeed;

        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;

        public void AddForce(float x, float y, float z) { }
        public void Sleep() { asleep = true; }
        public void WakeUp() { asleep = false; }
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    internal static class Physics
    {
        private const float Gravity = 9.81f;
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        private static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            contacts.Clear();
            overlaps.Clear();
        }

        internal static void Step(float dt)
        {
            var colliders = new List<Collider>();
            var bodies = new List<Rigidbody>();
            foreach (var go in UnityRuntime.objects)
                if (!go.destroyed && go.activeInHierarchy && !UnityRuntime.IsDestroying(go))
                    foreach (var c in go.components)
                        if (c is Rigidbody body) bodies.Add(body);
                        else if (c is SphereCollider || c is BoxCollider) colliders.Add((Collider)c);

            // Lower bodies first, so that one falling on another sees where it has come to.
            bodies.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var body in bodies)
            {
                if (!body.useGravity || body.isKinematic || body.asleep) { body.fallSpeed = 0f; continue; }
                var p = body.transform.position;
                body.fallSpeed += Gravity * dt;
                float y = p.y - body.fallSpeed * dt;
                var sphere = Find<SphereCollider>(body.gameObject);
                Collider support = null;
                foreach (var c in colliders)
                {
                    if (sphere == null || c.isTrigger || c.gameObject == body.gameObject) continue;
                    float rest = RestOn(c, p, Radius(sphere));
                    if (rest >= y) { y = rest; support = c; }
                }
                if (support != null) { body.fallSpeed = 0f; touching.Add((sphere, support)); }
                body.transform.position = new Vector3(p.x, y, p.z);
            }

            var bodied = new HashSet<GameObject>(bodies.ConvertAll(b => b.gameObject));
            var overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
                        && (bodied.Contains(a.gameObject) || bodied.Contains(b.gameObject)) && Overlap(a, b))
                        overlapping.Add((a, b));
                }
            foreach (var pair in overlapping) Send(pair, overlaps.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in overlaps)
                if (!overlapping.Contains(pair)) Send(pair, "OnTriggerExit");
            overlaps = overlapping;

            foreach (var (a, b) in touching)
                if (!contacts.Contains((a, b)))
                {
                    UnityRuntime.Deliver(a.gameObject, "OnCollisionEnter", new Collision(b));
                    UnityRuntime.Deliver(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            contacts = touching;
        }

        private static void Send((Collider, Collider) pair, string message)
        {
            UnityRuntime.Deliver(pair.Item1.gameObject, message, pair.Item2);
            UnityRuntime.Deliver(pair.Item2.gameObject, message, pair.Item1);
        }

        private static T Find<T>(GameObject go) where T : Component
        {
            foreach (var c in go.components)
                if (c is T found && !c.destroyed) return found;
            return null;
        }

        private static float Radius(SphereCollider s)
        {
            var scale = s.transform.lossyScale;
            return s.radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
        }

        private static (Vector3 min, Vector3 max) Box(BoxCollider box)
        {
            var t = box.transform;
            var scale = t.lossyScale;
            var center = t.position + new Vector3(box.center.x * scale.x, box.center.y * scale.y, box.center.z * scale.z);
            var half = new Vector3(Math.Abs(box.size.x * scale.x), Math.Abs(box.size.y * scale.y), Math.Abs(box.size.z * scale.z)) * 0.5f;
            return (center - half, center + half);
        }

        // The height at which a circle of radius r above x = p.x rests on the collider, if the collider lies under it.
        private static float RestOn(Collider c, Vector3 p, float r)
        {
            if (c is SphereCollider s)
            {
                var q = s.transform.position;
                float reach = r + Radius(s), dx = p.x - q.x;
                return q.y < p.y && Math.Abs(dx) < reach ? q.y + (float)Math.Sqrt(reach * reach - dx * dx) : float.NegativeInfinity;
            }
            var (min, max) = Box((BoxCollider)c);
            float d = Gap(p.x, min.x, max.x);
            return (min.y + max.y) / 2 < p.y && d < r ? max.y + (float)Math.Sqrt(r * r - d * d) : float.NegativeInfinity;
        }

        // How far v lies outside [min, max]; 0 inside.
        private static float Gap(float v, float min, float max) { return Math.Max(0f, Math.Max(min - v, v - max)); }

        private static bool Overlap(Collider a, Collider b)
        {
            if (a is BoxCollider && b is SphereCollider) return Overlap(b, a);
            if (a is SphereCollider s)
            {
                var p = s.transform.position;
                float r = Radius(s);
                if (b is SphereCollider o)
                {
                    var q = o.transform.position;
                    float reach = r + Radius(o), dx = p.x - q.x, dy = p.y - q.y;
                    return dx * dx + dy * dy < reach * reach;
                }
                var (min, max) = Box((BoxCollider)b);
                float ex = Gap(p.x, min.x, max.x), ey = Gap(p.y, min.y, max.y);
                return ex * ex + ey * ey < r * r;
            }
            var (amin, amax) = Box((BoxCollider)a);
            var (bmin, bmax) = Box((BoxCollider)b);
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y;
        }
    }
}
