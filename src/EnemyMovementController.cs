/*
 * Each frame passes the NavMeshAgent and the Player-tagged object's position to a pluggable
 * pathfinding asset, which decides how the agent moves. The agent's speed is set once at Start.
 */
using UnityEngine;
using UnityEngine.AI;


namespace VALLATRO
{
    public class EnemyMovementController : MonoBehaviour
    { 
        [SerializeField] private SO_PathfindingBehaviour _enemyPathfindingBehaviour;
        [SerializeField] private float _enemyMovementSpeed;

        private NavMeshAgent _enemyNavmeshAgent;
        private GameObject player;

        private void Start()
        {
            _enemyNavmeshAgent = GetComponent<NavMeshAgent>();
            _enemyNavmeshAgent.speed = _enemyMovementSpeed;
            
            if (player == null)
            {
                // The player is looked up by tag once, and Update needs it to exist.
                player = GameObject.FindWithTag("Player");
            }
        }

        private void Update()
        {
            _enemyPathfindingBehaviour.Move(_enemyNavmeshAgent, player.transform.position);
        }
    }
}
