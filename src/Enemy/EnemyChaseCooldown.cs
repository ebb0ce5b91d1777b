/*
 * A chase state with an attack cooldown. Entering fires the Move trigger and sets the earliest
 * attack time to now plus the attack speed. Each OnUpdate keeps steering the agent toward the
 * player and switches to the next state only when that time has passed and the player is inside
 * attack range. Both conditions must hold, so reaching the player early keeps the chase going.
 */
using UnityEngine;
using UnityEngine.AI;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyChaseCooldown", menuName = "ScriptableObjects/EnemyChaseCooldown")]
    public class EnemyChaseCooldown : EnemyMoveSOBase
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
        private float _attackRange;
        private float _attackSpeed;
        private float _nextAttack;

        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator,
            GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _enemyGameObject = enemyGameObject;
            _enemyTransform = _enemyGameObject.transform;
            _playerTransform = player.transform;
            _nextState = nextState;
            _attackRange = statsEnemy.AttackRange;
            _attackSpeed = statsEnemy.AttackSpeed;
            _enemyNavmeshAgent = _enemyGameObject.GetComponent<NavMeshAgent>();
        }

        public override void EnterState()
        {
            _enemyAnimator.SetTrigger(Move);
            // Example: entering at Time.time 10 with an attack speed of 1.5 gives 11.5; before
            // that, even a player in range does not end the state.
            _nextAttack = Time.time + _attackSpeed;
        }

        public override void OnUpdate()
        {
            // ChangeState does not end this call; the stop, reset and Move below still run
            // afterwards in the same update.
            if (_nextAttack < Time.time && _attackRange > Vector3.Distance(_enemyTransform.position, _playerTransform.position))
            {
                _enemyStateMachine.ChangeState(_nextState);
            }

            _enemyNavmeshAgent.isStopped = true;
            _enemyNavmeshAgent.ResetPath();
            enemyPathfindingBehaviour.Move(_enemyNavmeshAgent, _playerTransform.position);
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
