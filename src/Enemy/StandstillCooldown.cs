/*
 * A movement state that keeps the enemy where it is. It drives no agent or animation; it only
 * starts a timer of attack-speed seconds on entry and switches to the next state once that time
 * passes.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "StandstillCooldown", menuName = "ScriptableObjects/StandstillCooldown")]
    public class StandstillCooldown : EnemyMoveSOBase
    {
        private EnemyStateMachine _enemyStateMachine;
        
        private EnemyState _nextState;
        private float _attackSpeed;
        private float _nextAttack;
        

        /// <summary>
        /// Only the state machine, the next state and the attack speed are kept; the enemy,
        /// animator and player arguments are ignored.
        /// </summary>
        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine,
            Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _nextState = nextState;
            _attackSpeed = statsEnemy.AttackSpeed;
            
        }

        public override void EnterState()
        {
            _nextAttack = Time.time + _attackSpeed;

        }

        public override void OnUpdate()
        {
            if (_nextAttack<Time.time)
            {
                _enemyStateMachine.ChangeState(_nextState);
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
