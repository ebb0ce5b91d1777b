/*
 * An abstract asset type for movement strategies; each subclass decides how a NavMeshAgent moves
 * toward a player position.
 */
using UnityEngine;
using UnityEngine.AI;

namespace VALLATRO
{
    [CreateAssetMenu(fileName = "SO_PathfindingBehaviour", menuName = "SO_PathfindingBehaviour")]
    public abstract class SO_PathfindingBehaviour : ScriptableObject
    {
        public abstract void Move(NavMeshAgent agent, Vector3 playerPosition);
    }
}
