/*
 * A timed hit reaction. Entering fires the React trigger and sets an end time reactDuration
 * seconds ahead. OnUpdate, not an animation event, ends the state by picking the attack state when
 * the player is within attack range and the move state otherwise.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyReactWithoutAnimation", menuName = "ScriptableObjects/EnemyReactWithoutAnimation")]
    public class EnemyReactWithoutAnimation: EnemyReactSOBase
    {
        
        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;
        
        private static readonly int React = Animator.StringToHash("React");
        
        private Transform _playerTransform;
        private float _attackRange;
        private Transform _enemyTransform;
        private EnemyState _attackSate;
        private EnemyState _moveState;
        private float _endTime;
        /// <summary>
        /// The reaction length in seconds, set on the asset. With 0, the state still lasts until a
        /// frame whose time is later than the entry time.
        /// </summary>
        [SerializeField] private float reactDuration;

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
            _endTime = reactDuration + Time.time;
        }

        public override void OnUpdate()
        {
            if (_endTime < Time.time)
            {
                // Strict comparison, as in the animation-driven reactions: a player exactly at
                // attack range leads to the move state.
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
