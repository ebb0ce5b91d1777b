/*
 * A global holder of NavMesh surfaces that can rebuild all of them at runtime. The first two array
 * entries are exposed as the normal and ghost surfaces.
 */
using Unity.AI.Navigation;
using UnityEngine;

namespace VALLATRO
{
    public class NavMeshManager : Singleton<NavMeshManager>
    {
        [Header("NavMesh Surfaces")]
        [SerializeField] private NavMeshSurface[] _navMeshSurfaces;
        
        /// <summary>
        /// The surfaces are chosen by array index, so their order in the inspector decides which is
        /// which.
        /// </summary>
        public NavMeshSurface NormalSurface => _navMeshSurfaces[0];
        public NavMeshSurface GhostSurface => _navMeshSurfaces[1];
        
        public void BuildNavMeshes()
        {
            foreach (NavMeshSurface navMeshSurface in _navMeshSurfaces)
            {
                navMeshSurface.BuildNavMesh();
            }
        }
    }
}
