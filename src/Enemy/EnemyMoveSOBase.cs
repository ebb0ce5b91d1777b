/*
 * Base for movement states: it adds an Initialize hook that receives the enemy, state machine,
 * animator, player, stats and follow-up state, and supplies empty defaults for the other state
 * methods.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class EnemyMoveSOBase : EnemyState
    {
        public virtual void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine,
            Animator animator,
            GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {

        }
        public override void EnterState()
        {
            
        }

        public override void OnUpdate()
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
