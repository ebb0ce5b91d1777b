// Stand-in for Unity's physics simulation step: moves Rigidbodies by velocity and sends trigger and collision enter messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The colliders and bodies that exist, and the fixed step that Engine.FixedStepped runs (after the FixedUpdate messages):
    /// 1. each Rigidbody on an active object takes its pending MovePosition, forces and velocity (Rigidbody.Step);
    /// 2. each pair of colliders in the world (enabled, object active in the scene) whose shapes overlap now and did not
    ///    at the previous step "enters": a pair with a trigger sends OnTriggerEnter(other collider), a pair of two solid
    ///    colliders of which one has a non-kinematic Rigidbody sends OnCollisionEnter(Collision). The message goes to every component on
    ///    the collider's object and on its Rigidbody's object (when that is another object), on both sides.
    /// Colliders of one object, or of one Rigidbody, never meet each other. A pair is forgotten as soon as one of its
    /// colliders leaves the world at a step or at the end of a frame, so disabling then enabling a trigger, or deactivating
    /// then activating an object, makes an overlap enter again.
    /// </summary>
    internal static class PhysicsWorld
    {
        private static readonly List<Collider> s_colliders = new List<Collider>();
        private static readonly List<Rigidbody> s_bodies = new List<Rigidbody>();
        private static Dictionary<(int, int), Pair> s_pairs = new Dictionary<(int, int), Pair>();

        private struct Pair
        {
            public Collider a, b;
            public bool trigger;
        }

        private struct Shape
        {
            public Collider collider;
            public GameObject owner;
            public Rigidbody body;  // null (not a destroyed one) when there is none
            public bool isTrigger;
            public Bounds box;
            public bool isSphere;
            public Vector3 center;
            public float radius;
        }

        static PhysicsWorld()
        {
            Engine.FixedStepped += Step;
            Engine.FrameEnded += ForgetLeft;
            Engine.Resetting += () =>
            {
                s_colliders.Clear();
                s_bodies.Clear();
                s_pairs.Clear();
            };
        }

        internal static void Register(Collider c) => s_colliders.Add(c);
        internal static void Register(Rigidbody b) => s_bodies.Add(b);

        /// <summary>The colliders in the world whose object's layer is in the mask, in the order they were made.</summary>
        internal static List<Collider> Colliders(int layerMask)
        {
            s_colliders.RemoveAll(c => c.destroyed || c.gameObject == null || c.gameObject.destroyed);
            var list = new List<Collider>();
            foreach (Collider c in s_colliders)
                if (c.InWorld && (layerMask & (1 << c.gameObject.layer)) != 0) list.Add(c);
            return list;
        }

        // Shape tests

        private static Shape ShapeOf(Collider c)
        {
            Rigidbody body = c.attachedRigidbody;
            var s = new Shape { collider = c, owner = c.gameObject, body = body == null ? null : body, isTrigger = c.isTrigger, box = c.WorldBounds() };
            s.isSphere = c.WorldSphere(out s.center, out s.radius);
            return s;
        }

        private static bool Moves(in Shape s) => !(s.body is null) && !s.body.isKinematic;

        private static bool Overlap(in Shape a, in Shape b)
        {
            if (a.isSphere && b.isSphere)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude <= r * r;
            }
            if (a.isSphere) return b.box.SqrDistance(a.center) <= a.radius * a.radius;
            if (b.isSphere) return a.box.SqrDistance(b.center) <= b.radius * b.radius;
            return a.box.Intersects(b.box);
        }

        internal static bool TouchesSphere(Collider c, Vector3 center, float radius)
        {
            if (c.WorldSphere(out Vector3 sc, out float sr))
            {
                float r = sr + radius;
                return (sc - center).sqrMagnitude <= r * r;
            }
            return c.WorldBounds().SqrDistance(center) <= radius * radius;
        }

        internal static bool TouchesBox(Collider c, Bounds box)
        {
            if (c.WorldSphere(out Vector3 sc, out float sr)) return box.SqrDistance(sc) <= sr * sr;
            return box.Intersects(c.WorldBounds());
        }

        /// <summary>
        /// Where a ray (radius 0) or a sphere of the radius swept along the ray first meets the collider. False when it
        /// misses, or already overlaps the collider at the origin, or only grazes a box along one of its faces.
        /// A swept sphere meets a box where its centre enters the box grown by the radius.
        /// </summary>
        internal static bool Sweep(Collider c, Ray ray, float radius, out float distance, out Vector3 point)
        {
            distance = 0f;
            point = default;
            Vector3 o = ray.origin;
            Vector3 d = ray.direction;
            if (c.WorldSphere(out Vector3 sc, out float sr))
            {
                float r = sr + radius;
                Vector3 m = o - sc;
                float cc = Vector3.Dot(m, m) - r * r;
                if (cc <= 0f) return false;
                float b = Vector3.Dot(m, d);
                if (b >= 0f) return false;
                float disc = b * b - cc;
                if (disc < 0f) return false;
                distance = Math.Max(0f, -b - (float)Math.Sqrt(disc));
                Vector3 at = o + d * distance;
                point = radius > 0f ? sc + (at - sc).normalized * sr : at;
                return true;
            }
            Bounds box = c.WorldBounds();
            if (box.SqrDistance(o) <= radius * radius) return false;
            Bounds grown = box;
            if (radius > 0f) grown.Expand(2f * radius);
            if (!EnterBox(grown, o, d, out distance)) return false;
            Vector3 centre = o + d * distance;
            point = radius > 0f ? box.ClosestPoint(centre) : centre;
            return true;
        }

        /// <summary>Slab test for a ray from outside the box; along an axis the ray is parallel to, it must run strictly inside.</summary>
        private static bool EnterBox(Bounds box, Vector3 o, Vector3 d, out float enter)
        {
            enter = 0f;
            float tMin = 0f, tMax = float.PositiveInfinity;
            Vector3 lo = box.min, hi = box.max;
            for (int axis = 0; axis < 3; axis++)
            {
                float oi = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float di = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float l = axis == 0 ? lo.x : axis == 1 ? lo.y : lo.z;
                float h = axis == 0 ? hi.x : axis == 1 ? hi.y : hi.z;
                if (Math.Abs(di) < 1e-6f)
                {
                    if (oi <= l || oi >= h) return false;
                    continue;
                }
                float t1 = (l - oi) / di, t2 = (h - oi) / di;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tMin) tMin = t1;
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            enter = tMin;
            return true;
        }

        // The step

        private static void Step(float dt)
        {
            s_bodies.RemoveAll(b => b.destroyed || b.gameObject == null || b.gameObject.destroyed);
            foreach (Rigidbody body in s_bodies.ToList())
                if (!body.destroyed && body.gameObject.Live) body.Step(dt);

            ForgetLeft();
            // Sweep and prune along x: shapes sorted by the left side of their box; each meets those that start before it ends.
            Shape[] shapes = Colliders(Physics.AllLayers).Select(ShapeOf).OrderBy(sh => sh.box.min.x).ToArray();
            var now = new Dictionary<(int, int), Pair>();
            var entered = new List<Pair>();
            for (int i = 0; i < shapes.Length; i++)
            {
                float right = shapes[i].box.max.x;
                for (int j = i + 1; j < shapes.Length && shapes[j].box.min.x <= right; j++)
                {
                    ref Shape a = ref shapes[i];
                    ref Shape b = ref shapes[j];
                    // Only a trigger or a collider with a moving (non-kinematic) Rigidbody can begin a contact; static
                    // and kinematic solids never collide with each other.
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !Moves(a) && !Moves(b)) continue;
                    if (ReferenceEquals(a.owner, b.owner)) continue;
                    if (!(a.body is null) && ReferenceEquals(a.body, b.body)) continue;
                    if (!a.box.Intersects(b.box) || !Overlap(a, b)) continue;
                    int ia = a.collider.GetInstanceID(), ib = b.collider.GetInstanceID();
                    var key = ia < ib ? (ia, ib) : (ib, ia);
                    var pair = ia < ib ? new Pair { a = a.collider, b = b.collider, trigger = trigger } : new Pair { a = b.collider, b = a.collider, trigger = trigger };
                    now[key] = pair;
                    if (!s_pairs.TryGetValue(key, out Pair before) || before.trigger != trigger) entered.Add(pair);
                }
            }
            // Messages go out in the order the colliders were made.
            entered.Sort((p, q) => p.a.GetInstanceID() != q.a.GetInstanceID() ? p.a.GetInstanceID().CompareTo(q.a.GetInstanceID()) : p.b.GetInstanceID().CompareTo(q.b.GetInstanceID()));
            s_pairs = now;

            foreach (Pair p in entered)
            {
                // An earlier message of this step may have taken one of them out of the world.
                if (!p.a.InWorld || !p.b.InWorld) continue;
                if (p.trigger)
                {
                    SendTo(p.a, "OnTriggerEnter", p.b);
                    SendTo(p.b, "OnTriggerEnter", p.a);
                }
                else
                {
                    SendTo(p.a, "OnCollisionEnter", new Collision(p.b));
                    SendTo(p.b, "OnCollisionEnter", new Collision(p.a));
                }
            }
        }

        /// <summary>Sends to every component on the collider's object and on its Rigidbody's object (disabled behaviours included, as Unity does).</summary>
        private static void SendTo(Collider self, string message, object arg)
        {
            GameObject own = self.gameObject;
            Rigidbody body = self.attachedRigidbody;
            foreach (Component c in own.components.ToList())
                if (!c.destroyed) Messages.Send(c, message, arg);
            if (body != null && body.gameObject != own)
                foreach (Component c in body.gameObject.components.ToList())
                    if (!c.destroyed) Messages.Send(c, message, arg);
        }

        /// <summary>Forgets pairs of which a collider has left the world (destroyed, disabled, object inactive).</summary>
        private static void ForgetLeft()
        {
            if (s_pairs.Count == 0) return;
            foreach (var entry in s_pairs.ToList())
                if (!entry.Value.a.InWorld || !entry.Value.b.InWorld) s_pairs.Remove(entry.Key);
        }
    }
}
