/*
 * A keep-away movement state. Each OnUpdate picks one action in priority order: a halted agent
 * facing a wall or obstacle heads back to its origin, a player who is too close is fled from, a
 * player within the run-away range makes the agent stop, and a player farther off is chased. Every
 * move goes through the serialized pathfinding behaviour. Once the cooldown set on entry passes,
 * the state machine moves to the next state whatever the enemy is doing.
 */
using UnityEngine;
using UnityEngine.AI;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyKeepDistancePlayer", menuName = "ScriptableObjects/EnemyKeepDistancePlayer")]
    public class EnemyKeepDistancePlayer : EnemyMoveSOBase
    {
        [SerializeField] private SO_PathfindingBehaviour enemyPathfindingBehaviour;

        private NavMeshAgent _enemyNavmeshAgent;

        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;

        private static readonly int Move = Animator.StringToHash("Move");

        private Transform _enemyTransform;
        private Transform _playerTransform;
        private GameObject _enemyGameObject;
        private EnemyState _nextState;
        /// <summary>
        /// The point the enemy falls back to when it is blocked by an obstacle, taken from its
        /// EnemyBase component.
        /// </summary>
        private Vector3 _enemyOriginPosition;
        private float _runFromPlayerRange;
        private float _attackSpeed;
        private float _nextAttack;

        public float RunFromPlayerRange { get => _runFromPlayerRange; set => _runFromPlayerRange = value; }


        /// <summary>
        /// Caches the run-away range, the attack cooldown and the enemy's origin. Nothing here reads the attack range.
        /// </summary>
        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator,
            GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _enemyGameObject = enemyGameObject;
            _enemyTransform = _enemyGameObject.transform;
            _playerTransform = player.transform;
            _nextState = nextState;
            _runFromPlayerRange = statsEnemy.RunFromPlayerRange;
            _attackSpeed = statsEnemy.AttackSpeed;
            _enemyNavmeshAgent = _enemyGameObject.GetComponent<NavMeshAgent>();
            // The origin is read once the enemy object is set; the copied asset's OnEnable ran before it.
            _enemyOriginPosition = _enemyGameObject.GetComponent<EnemyBase>().OriginPosition;
        }

        /// <summary>
        /// Reads the origin only once the enemy object is set. On the first enable, before
        /// Initialize, it is not set yet, and Initialize reads the origin.
        /// </summary>
        private void OnEnable()
        {
            if (_enemyGameObject != null)
            {
                _enemyOriginPosition = _enemyGameObject.GetComponent<EnemyBase>().OriginPosition;
            }
        }

        public override void EnterState()
        {
            _enemyAnimator.SetTrigger(Move);
            _nextAttack = Time.time + _attackSpeed;
        }
        

        public override void OnUpdate()
        {
            // The obstacle check needs isStopped to be true, which StopAndAttack and ExitState set
            // here; otherwise it is skipped.
            if (ShouldRunFromObstacle())
            {
                RunFromObstacle();
            }
            else if (IsPlayerInRange())
            {
                if (ShouldRunFromPlayer())
                {
                    RunFromPlayer();
                }
                else
                {
                    StopAndAttack();
                }
            }
            else
            {
                ChasePlayer();
            }

            // Runs after the movement choice, so this frame's move is issued before any state
            // change.
            HandleNextAttack();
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


        private void HandleNextAttack()
        {
            if (_nextAttack < Time.time)
            {
                _enemyStateMachine.ChangeState(_nextState);
            }
        }

        /// <summary>
        /// The extra offset extraDistance is added to the distance before comparing, which shrinks the
        /// effective range by extraDistance.
        /// </summary>
        private bool IsInRange(Vector3 fromPosition, Vector3 toPosition, float extraDistance = 0f)
        {
            // Example with RunFromPlayerRange 25: a distance of 20 with no offset is in range, but
            // with an offset of 15 it becomes 35 and is not.
            return Vector3.Distance(fromPosition, toPosition) + extraDistance <= RunFromPlayerRange;
        }

        private bool CheckCollisionObstacle(Transform agentTransform, int maskLayer)
        {
            // Sweeps a sphere the size of the enemy's capsule radius 5 units along its forward
            // direction, and any hit on the given layers counts as blocked. The enemy needs a
            // CapsuleCollider for this.
            if (Physics.SphereCast(agentTransform.position, agentTransform.GetComponent<CapsuleCollider>().radius,
                    agentTransform.forward, out RaycastHit hit, 5, maskLayer))
            {
                return true;
            }

            return false;
        }

        private bool ShouldRunFromObstacle()
        {
            return _enemyNavmeshAgent.isStopped && CheckCollisionObstacle(_enemyNavmeshAgent.transform,
                LayerMask.GetMask("Walls", "Obstacles"));
        }

        private void RunFromObstacle()
        {
            enemyPathfindingBehaviour.Move(_enemyNavmeshAgent, _enemyOriginPosition);
        }

        private bool IsPlayerInRange()
        {
            return IsInRange(_enemyNavmeshAgent.transform.position, _playerTransform.position);
        }

        private bool ShouldRunFromPlayer()
        {
            // An offset of RunFromPlayerRange minus 10 reduces the test to a distance of 10 or
            // less. With a range of 25, distances up to 10 flee, 10 to 25 stop and beyond 25
            // chase. With a range of 10 or less, every in-range distance flees.
            return IsInRange(_enemyNavmeshAgent.transform.position, _playerTransform.position, RunFromPlayerRange - 10f);
        }

        private void RunFromPlayer()
        {
            // Flees straight away from the player by the run-away range. With the enemy at
            // (0,0,5), the player at the origin and a range of 12, the target is (0,0,17). If both
            // positions match, the direction is zero and the target is the enemy's own position.
            Vector3 runDirection = (_enemyNavmeshAgent.transform.position - _playerTransform.position).normalized;
            Vector3 runTargetPosition = _enemyNavmeshAgent.transform.position + runDirection * RunFromPlayerRange;
            enemyPathfindingBehaviour.Move(_enemyNavmeshAgent, runTargetPosition);
        }

        private void StopAndAttack()
        {
            _enemyNavmeshAgent.isStopped = true;
        }

        private void ChasePlayer()
        {
            enemyPathfindingBehaviour.Move(_enemyNavmeshAgent, _playerTransform.position);
        }
    }
}
