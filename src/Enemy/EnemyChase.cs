/*
 * A ScriptableObject chase state. Initialize caches the enemy's transform and agent, the player's
 * transform and the attack range, and EnterState fires the Move trigger. Each OnUpdate then either
 * steers the NavMeshAgent toward the player through the serialized pathfinding behaviour or, once
 * the player is close enough, hands over to the next state.
 */
using UnityEngine;
using UnityEngine.AI;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyChase", menuName = "ScriptableObjects/EnemyChase")]
    public class EnemyChase : EnemyMoveSOBase
    {
        /// <summary>
        /// Decides how the agent travels to a target; this state only passes it the agent and the
        /// player's position.
        /// </summary>
        [SerializeField] private SO_PathfindingBehaviour _enemyPathfindingBehaviour;

        private NavMeshAgent _enemyNavmeshAgent;

        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;

        private static readonly int Move = Animator.StringToHash("Move");

        private Transform _enemyTransform;
        private GameObject _enemyGameObject;
        private Transform _playerTransform;
        private EnemyState _nextState;
        private float _attackRange;
        
        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _enemyGameObject = enemyGameObject;
            _enemyTransform = _enemyGameObject.transform;
            _playerTransform = player.transform;
            _nextState = nextState;
            _attackRange = statsEnemy.AttackRange;
            _enemyNavmeshAgent = _enemyGameObject.GetComponent<NavMeshAgent>();
        }

        public override void EnterState()
        {
            _enemyAnimator.SetTrigger(Move);
        }

        public override void OnUpdate()
        {
            // The agent is halted and its path cleared before every decision, so each frame starts
            // from a fresh Move call instead of an old route.
            _enemyNavmeshAgent.isStopped = true;
            _enemyNavmeshAgent.ResetPath();
            // Strict comparison: with an attack range of 2, a distance of 2.5 keeps the chase
            // going, while a distance of exactly 2 hands over to the next state.
            if (_attackRange < Vector3.Distance(_enemyTransform.position, _playerTransform.position))
            {
                _enemyPathfindingBehaviour.Move(_enemyNavmeshAgent, _playerTransform.position);
            }
            else
            {
                _enemyStateMachine.ChangeState(_nextState);
            }
        }

        public override void ExitState()
        {
            _enemyAnimator.ResetTrigger(Move);
            _enemyNavmeshAgent.isStopped = true;
            _enemyNavmeshAgent.ResetPath();
        }

        public override void StartAnimationEvent()
        {
        }

        public override void EndAnimationEvent()
        {
        }
    }
}
