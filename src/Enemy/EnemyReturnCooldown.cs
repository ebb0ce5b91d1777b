/*
 * Keeps the enemy pinned to its spawn point while it is attached and detaches it on a cooldown.
 * Once the timer passes, it fires Detach, and the animation's end event marks the enemy detached
 * and moves to the next state. Entering again while detached walks the agent back. Within 1 unit
 * the enemy reattaches: the agent is turned off, Attach fires and the cooldown restarts.
 */
using UnityEngine;
using UnityEngine.AI;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyReturnCooldown", menuName = "ScriptableObjects/EnemyReturnCooldown")]
    public class EnemyReturnCooldown : EnemyMoveSOBase
    {
        [SerializeField] private SO_PathfindingBehaviour enemyPathfindingBehaviour;

        private NavMeshAgent _enemyNavmeshAgent;

        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;

        private static readonly int Move = Animator.StringToHash("Move");

        private Transform _enemyTransform;
        private GameObject _enemyGameObject;
        private EnemyState _nextState;
        private float _attackSpeed;
        private float _nextAttack;
        
        /// <summary>
        /// Taken from the enemy's position in Initialize; every snap back and every return targets
        /// it.
        /// </summary>
        private Vector3 _spawnPoint;
        private bool _attached;

        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _enemyGameObject = enemyGameObject;
            _enemyTransform = _enemyGameObject.transform;
            _nextState = nextState;
            _attackSpeed = statsEnemy.AttackSpeed;
            _enemyNavmeshAgent = _enemyGameObject.GetComponent<NavMeshAgent>();
            _spawnPoint = _enemyTransform.position;
            _attached = true;
        }

        public override void EnterState()
        {
            // The agent is turned on again only when the enemy is more than 1 unit from the spawn
            // point; nearer than that it is left as it was.
            if (1 < Vector3.Distance(_enemyTransform.position, _spawnPoint))
            {
                _enemyNavmeshAgent.enabled = true;
            }
            
        }

        public override void OnUpdate()
        {
            // Overwrites any movement each frame, so an attached enemy cannot drift from its post.
            if (_attached)
            {
                _enemyTransform.position = _spawnPoint;
            }
            // _nextAttack is never set on entry. It keeps the value from the last reattach, or 0
            // on first use, so the first detach happens at once. The enemy stays on its post until
            // the Detach animation's end event hands over, and does not detach again meanwhile.
            if ((_nextAttack < Time.time)&&_attached)
            {
                _enemyAnimator.SetTrigger("Detach");
                _nextAttack = float.MaxValue;
                _enemyTransform.position = _spawnPoint;
            }

            if (!_attached)
            {
                // The 1-unit threshold matches EnterState, so an enemy that enters within 1 unit
                // reattaches on its first update without the agent being turned on.
                if (1 > Vector3.Distance(_enemyTransform.position, _spawnPoint))
                {
                    _nextAttack = Time.time + _attackSpeed;
                    _enemyNavmeshAgent.enabled = false;
                    _attached = true;
                    _enemyAnimator.SetTrigger("Attach");
                    _enemyTransform.position = _spawnPoint;
                }
                else
                {
                    enemyPathfindingBehaviour.Move(_enemyNavmeshAgent, _spawnPoint);    
                }
            }
            
        }

        public override void ExitState()
        {
            // Leaving by any route marks the enemy detached, so the next entry begins by walking
            // back.
            _attached = false;
        }

        public override void StartAnimationEvent()
        {
        }

        public override void EndAnimationEvent()
        {
            
            _attached = false;
            _enemyStateMachine.ChangeState(_nextState);
        }

    }
}
