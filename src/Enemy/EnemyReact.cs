/*
 * A hit-reaction state driven by animation. Entering fires the React trigger, and when the
 * animation's end event arrives it picks the attack state if the player is within attack range and
 * the move state otherwise. OnUpdate does nothing, so the state lasts until the animation sends
 * that event.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyReact", menuName = "ScriptableObjects/EnemyReact")]
    public class EnemyReact: EnemyReactSOBase
    {
        
        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;
        
        /// <summary>
        /// The trigger hash is computed once and shared by all instances.
        /// </summary>
        private static readonly int React = Animator.StringToHash("React");
        
        private Transform _playerTransform;
        private float _attackRange;
        private Transform _enemyTransform;
        private EnemyState _attackSate;
        private EnemyState _moveState;

        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState attackSate, EnemyState moveState)
        {
            _enemyStateMachine = enemyStateMachine;
            _attackSate = attackSate;
            _moveState = moveState;
            _enemyAnimator = animator;
            _playerTransform = player.transform;
            _enemyTransform = enemyGameObject.transform;
            _attackRange = statsEnemy.AttackRange;
        }

        public override void EnterState()
        {
            _enemyAnimator.SetTrigger(React);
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
            // Strict comparison: with an attack range of 3, a player exactly 3 units away leads to
            // the move state.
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
