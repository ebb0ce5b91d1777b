/*
 * A wander state that moves the enemy between the points of its MiniBossHeadMovePoints component.
 * When no point is chosen it picks one at random, then steers toward it each frame until it is
 * within 2 units, which clears the choice so the next frame picks again. The attack timer restarts
 * on entry and on each arrival, and the next state follows once that timer passes.
 */
using UnityEngine;
using UnityEngine.AI;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyMoveRandom", menuName = "ScriptableObjects/EnemyMoveRandom")]
    public class EnemyMoveRandom : EnemyMoveSOBase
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
        /// Initialize sets this to the spawn position, but it is replaced before use because
        /// _selectedPoint starts false.
        /// </summary>
        private Vector3 _currentPoint = new Vector3();
        private bool _reachedPoint;
        private bool _selectedPoint;
        private Transform[] _points;

        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator,
            GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _enemyGameObject = enemyGameObject;
            _enemyTransform = _enemyGameObject.transform;
            _nextState = nextState;
            _attackSpeed = statsEnemy.AttackSpeed;
            _enemyNavmeshAgent = _enemyGameObject.GetComponent<NavMeshAgent>();
            _points = _enemyGameObject.GetComponent<MiniBossHeadMovePoints>().MovePoints;
            _currentPoint = _enemyTransform.position;
        }

        public override void EnterState()
        {
            _enemyAnimator.SetTrigger(Move);
            _nextAttack = Time.time + _attackSpeed;
            // Turns the agent on at entry; EnemyReturnCooldown is one state that turns it off.
            _enemyNavmeshAgent.enabled = true;
        }

        public override void OnUpdate()
        {
            // No return follows the state change, so the point logic below still runs in this
            // call.
            if (_nextAttack < Time.time)
            {
                _enemyStateMachine.ChangeState(_nextState);
            }

            if (_selectedPoint)
            {
                // Example: with an attack speed of 3, entering at 0 and arriving at 2.5 moves the
                // next attack to 5.5.
                if (2 > Vector3.Distance(_enemyTransform.position, _currentPoint))
                {
                    _nextAttack = Time.time + _attackSpeed;
                    _selectedPoint = false;
                    _reachedPoint = true;
                }

                enemyPathfindingBehaviour.Move(_enemyNavmeshAgent, _currentPoint);
            }
            else
            {
                // The int overload of Random.Range excludes the maximum, so the index runs from 0
                // to Length minus 1, and the same point can come up twice in a row.
                var index = Random.Range(0, _points.Length);
                _currentPoint = _points[index].position;
                _selectedPoint = true;
            }
        }

        public override void ExitState()
        {
            
        }

        public override void StartAnimationEvent()
        {
        }

        public override void EndAnimationEvent()
        {
        }
    }
}
