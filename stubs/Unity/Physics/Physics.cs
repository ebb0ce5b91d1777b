// Stand-in for UnityEngine.Physics queries: rays, sweeps and overlaps tested against colliders' world boxes (spheres as spheres).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The queries see enabled colliders on objects active in the scene whose layer is in the mask, triggers
    /// included (Unity's default "queries hit triggers"). As in Unity, a ray or sweep does not report a collider
    /// that already contains its origin.
    /// </summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        // Raycast

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Nearest(Cast(origin, direction, 0f, maxDistance, layerMask), out hitInfo);

        /// <summary>Every collider along the ray, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, direction, 0f, maxDistance, layerMask).ToArray();

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            Vector3 d = end - start;
            return Raycast(start, d, out hitInfo, d.magnitude, layerMask);
        }

        // Sphere cast

        /// <summary>Sweeps a sphere along the direction; colliders it overlaps at the start are not reported.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Nearest(Cast(origin, direction, Math.Max(0f, radius), maxDistance, layerMask), out hitInfo);

        // Overlaps

        /// <summary>The colliders touching the sphere, in scene order.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var found = new List<Collider>();
            foreach (Collider c in PhysicsWorld.Colliders(layerMask))
                if (PhysicsWorld.TouchesSphere(c, position, radius)) found.Add(c);
            return found.ToArray();
        }

        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = DefaultRaycastLayers)
        {
            Bounds box = QueryBox(center, halfExtents, orientation);
            foreach (Collider c in PhysicsWorld.Colliders(layerMask))
                if (PhysicsWorld.TouchesBox(c, box)) return true;
            return false;
        }

        private static Bounds QueryBox(Vector3 center, Vector3 halfExtents, Quaternion orientation)
            => Collider.OrientedBox(center, orientation, new Vector3(Math.Abs(halfExtents.x), Math.Abs(halfExtents.y), Math.Abs(halfExtents.z)));

        // Casting

        /// <summary>The hits of a ray (radius 0) or swept sphere, nearest first.</summary>
        private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f || maxDistance < 0f) return hits;
            var ray = new Ray(origin, direction);
            foreach (Collider c in PhysicsWorld.Colliders(layerMask))
            {
                if (!PhysicsWorld.Sweep(c, ray, radius, out float distance, out Vector3 point) || distance > maxDistance) continue;
                hits.Add(new RaycastHit { m_Collider = c, distance = distance, point = point });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        private static bool Nearest(List<RaycastHit> hits, out RaycastHit hitInfo)
        {
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }
    }
}
