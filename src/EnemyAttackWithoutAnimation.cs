/*
 * An attack state asset for enemies that have no attack animation. Initialize must be called
 * before EnterState, which sets a deadline TransitionTimeDelay seconds ahead. Once that deadline
 * has passed, each update asks the state machine to change to the state given at Initialize. The
 * animation event hooks do nothing here.
 */
using VALLATRO.Enemy;
using UnityEngine;

namespace VALLATRO
{
    [CreateAssetMenu(fileName = "EnemyAttackWithoutAnimation", menuName = "ScriptableObjects/EnemyAttackWithoutAnimation")]
    public class EnemyAttackWithoutAnimation : EnemyAttackSOBase
    {
        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;
        private Transform _enemyTransform;
        private GameObject _enemyGameObject;
        private Transform _playerTransform;

        private float _attackSpeed;
        private float _attackRange;
        private float _nextAttack;
    
        private static readonly int Attack = Animator.StringToHash("Attack");
        private EnemyState _nextState;
    
        private bool _isAttacking;
        private float _rotationSpeed;
        private bool _transition;

        private float _transitionTime;
    
        private float _transitionTimeDelay;
    
        /// <summary>
        /// The fields hold one enemy's references and stat values at a time; another Initialize
        /// call replaces them.
        /// </summary>
        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _enemyGameObject = enemyGameObject;
            _enemyTransform = _enemyGameObject.transform;
            _playerTransform = player.transform;
            _attackSpeed = statsEnemy.AttackSpeed;
            _attackRange = statsEnemy.AttackRange;
            _rotationSpeed = statsEnemy.RotationSpeed;
            _transitionTimeDelay = statsEnemy.TransitionTimeDelay;
            _nextState = nextState;
        }

        public override void EnterState()
        {
            _transition = false;
            // For example, entering at Time.time 10 with a delay of 1.5 gives a deadline of 11.5,
            // so the change is requested on the first update after 11.5.
            _transitionTime = Time.time + _transitionTimeDelay;
        }

        public override void OnUpdate()
        {
            // The check is strict, and ChangeState is requested on every update that runs past the
            // deadline.
            if (_transitionTime < Time.time)
            {
                _enemyStateMachine.ChangeState(_nextState);
            }
        }

        public override void ExitState()
        {
            _isAttacking = false;
            _transition = false;
        }

        public override void StartAnimationEvent()
        {
        }

        public override void EndAnimationEvent()
        {
        }
    }
}
