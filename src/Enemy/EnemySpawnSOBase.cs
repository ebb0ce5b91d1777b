/*
 * Base for spawn states: it adds an Initialize hook that takes only the state machine and the
 * follow-up state, and supplies empty defaults for every state method, including ExitState.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    
        public class EnemySpawnSOBase : EnemyState
        {
            public virtual void Initialize(EnemyStateMachine enemyStateMachine, EnemyState nextState)
            {
            }
            public override void EnterState()
            {
            }

            public override void OnUpdate()
            {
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
