// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider and CapsuleCollider: shapes whose world box comes from their transform.
using System;

namespace UnityEngine
{
    /// <summary>A 3D collider. It takes part in the physics step and the Physics queries while it is enabled
    /// and its object is active in the scene.</summary>
    public class Collider : Behaviour
    {
        private bool m_IsTrigger;

        public Collider() { PhysicsWorld.Register(this); }

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);

        /// <summary>A sphere collider's world sphere; other shapes are tested by their box.</summary>
        internal virtual bool WorldSphere(out Vector3 center, out float radius)
        {
            center = default;
            radius = 0f;
            return false;
        }

        /// <summary>The Rigidbody the collider moves with: on its object or the nearest parent.</summary>
        internal Rigidbody attachedRigidbody => go == null ? null : go.GetComponentInParent<Rigidbody>();

        /// <summary>Enabled, not destroyed, and on an object active in the scene.</summary>
        internal bool InWorld => !destroyed && enabled && go != null && go.Live;

        internal static Vector3 AbsScale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }

        /// <summary>The world box around a local box at center with these (already scaled) half sizes, turned by the transform's rotation.</summary>
        internal static Bounds OrientedBox(Vector3 worldCenter, Quaternion rotation, Vector3 extents)
        {
            Vector3 ax = rotation * new Vector3(extents.x, 0f, 0f);
            Vector3 ay = rotation * new Vector3(0f, extents.y, 0f);
            Vector3 az = rotation * new Vector3(0f, 0f, extents.z);
            var world = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(worldCenter, world * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }

        internal override Bounds WorldBounds()
        {
            Vector3 extents = Vector3.Scale(AbsScale(transform), new Vector3(Math.Abs(m_Size.x), Math.Abs(m_Size.y), Math.Abs(m_Size.z))) * 0.5f;
            return OrientedBox(transform.TransformPoint(m_Center), transform.rotation, extents);
        }
    }

    public class SphereCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private float m_Radius = 0.5f;

        public float radius { get => m_Radius; set => m_Radius = value; }

        internal override bool WorldSphere(out Vector3 worldCenter, out float worldRadius)
        {
            Vector3 s = AbsScale(transform);
            worldCenter = transform.TransformPoint(m_Center);
            worldRadius = Math.Abs(m_Radius) * Math.Max(s.x, Math.Max(s.y, s.z));
            return true;
        }

        internal override Bounds WorldBounds()
        {
            WorldSphere(out Vector3 c, out float r);
            return new Bounds(c, Vector3.one * (2f * r));
        }
    }

    /// <summary>A capsule; the stand-in tests it as the box around it.</summary>
    public class CapsuleCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private float m_Radius = 0.5f;
        private float m_Height = 2f;
        private int m_Direction = 1;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }
        public float height { get => m_Height; set => m_Height = value; }

        internal override Bounds WorldBounds()
        {
            Vector3 s = AbsScale(transform);
            int axis = m_Direction < 0 || m_Direction > 2 ? 1 : m_Direction;
            float along = axis == 0 ? s.x : axis == 1 ? s.y : s.z;
            float across = axis == 0 ? Math.Max(s.y, s.z) : axis == 1 ? Math.Max(s.x, s.z) : Math.Max(s.x, s.y);
            float r = Math.Abs(m_Radius) * across;
            float half = Math.Max(Math.Abs(m_Height) * along * 0.5f, r);
            var extents = new Vector3(axis == 0 ? half : r, axis == 1 ? half : r, axis == 2 ? half : r);
            return OrientedBox(transform.TransformPoint(m_Center), transform.rotation, extents);
        }
    }
}
