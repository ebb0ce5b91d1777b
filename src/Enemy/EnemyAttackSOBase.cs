/*
 * Base type for attack states. It adds an Initialize that receives the enemy's components, stats
 * and the state to switch to afterwards, and gives every hook an empty default, so subclasses
 * override only what they use.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class EnemyAttackSOBase : EnemyState
    {

        public virtual void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
        }
    
        public override void EnterState()
        {
        }

        public override void OnUpdate()
        {
        }

        public override void StartAnimationEvent(){}

        public override void EndAnimationEvent()
        {
        }
    }
}
