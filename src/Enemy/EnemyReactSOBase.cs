/*
 * Base for hit-reaction states: it adds an Initialize hook that receives both follow-up states,
 * the attack state and the move state, and supplies empty defaults for the other state methods.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    
        public class EnemyReactSOBase : EnemyState
        {
            public virtual void Initialize(GameObject enemyGameObject,EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState attackSate, EnemyState moveState)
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
