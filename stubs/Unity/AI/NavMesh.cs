// Stand-in for UnityEngine.AI.NavMesh queries, NavMeshHit and NavMeshQueryFilter: any point is on the NavMesh once a surface is built.
using Unity.AI.Navigation;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public bool hit { get; set; }
        public float distance { get; set; }
    }

    public struct NavMeshQueryFilter
    {
        public int agentTypeID { get; set; }
        public int areaMask { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// The nearest NavMesh point within maxDistance: the stand-in has no mesh shape, so while any NavMeshSurface is
        /// built (and active) it is the point itself, and true; with no built surface, false.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
            => Sample(sourcePosition, out hit, maxDistance, areaMask, null);

        /// <summary>As above, counting only surfaces built for the filter's agent type.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, NavMeshQueryFilter filter)
            => Sample(sourcePosition, out hit, maxDistance, filter.areaMask, filter.agentTypeID);

        private static bool Sample(Vector3 source, out NavMeshHit hit, float maxDistance, int areaMask, int? agentTypeID)
        {
            bool found = areaMask != 0 && maxDistance >= 0f && NavMeshSurface.AnyBuilt(agentTypeID);
            hit = found
                ? new NavMeshHit { position = source, hit = true, distance = 0f }
                : new NavMeshHit { position = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity), hit = false, distance = float.PositiveInfinity };
            return found;
        }
    }
}
