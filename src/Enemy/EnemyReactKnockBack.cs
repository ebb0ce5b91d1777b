/*
 * A hit reaction with knock-back. Entering fires the React trigger and pushes the enemy's
 * Rigidbody away from the player once. The animation's end event then picks the attack state when
 * the player is inside attack range and the move state otherwise.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyReactKnockBack", menuName = "ScriptableObjects/EnemyReactKnockBack")]
    public class EnemyReactKnockBack: EnemyReactSOBase
    {
        
        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;
        
        private static readonly int React = Animator.StringToHash("React");
        
        private Transform _playerTransform;
        private float _attackRange;
        private float _knockBack;
        private Transform _enemyTransform;
        private EnemyState _attackSate;
        private EnemyState _moveState;
        /// <summary>
        /// Initialize fetches this from the enemy, so the enemy needs a Rigidbody.
        /// </summary>
        private Rigidbody _rb;

        public override void Initialize(GameObject enemyGameObject,EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState attackSate, EnemyState moveState)
        {
            _enemyStateMachine = enemyStateMachine;
            _attackSate = attackSate;
            _moveState = moveState;
            _enemyAnimator = animator;
            _playerTransform = player.transform;
            _enemyTransform = enemyGameObject.transform;
            _attackRange = statsEnemy.AttackRange;
            _knockBack = statsEnemy.KnockBack;
            _rb = enemyGameObject.GetComponent<Rigidbody>();
        }

        public override void EnterState()
        {
            _enemyAnimator.SetTrigger(React);
            // The direction to the player is negated, so the push points away. With the enemy at
            // (3,0,4) and the player at the origin, the direction toward the player is
            // (-0.6,0,-0.8) and the force is (0.6,0,0.8) times the knock-back. AddForce uses its
            // default force mode and is applied only on entry.
            _rb.AddForce((_playerTransform.position - _enemyTransform.position).normalized *- _knockBack);
            
        }

        public override void OnUpdate()
        {
        }

        public override void ExitState()
        {
            _enemyAnimator.ResetTrigger(React);
        }

        public override void StartAnimationEvent()
        {
        }

        public override void EndAnimationEvent()
        {
            if ( _attackRange> Vector3.Distance(_enemyTransform.position,_playerTransform.position))
            {
                _enemyStateMachine.ChangeState(_attackSate);   
            }
            else
            {
                _enemyStateMachine.ChangeState(_moveState);
            }
        }
        
    }
}
