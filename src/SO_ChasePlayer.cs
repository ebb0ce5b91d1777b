/*
 * A pathfinding behaviour that sets the agent's destination to the given player position on every
 * Move call.
 */
using UnityEngine;
using UnityEngine.AI;

namespace VALLATRO
{
    [CreateAssetMenu(fileName = "SO_ChaselayerBehaviour", menuName = "SO_ChasePlayerBehaviour")]
    public class SO_ChasePlayer : SO_PathfindingBehaviour
    {
        public override void Move(NavMeshAgent agent, Vector3 playerPosition)
        {
            agent.SetDestination(playerPosition);
        }
    }
}
