/*
 * Base type for death states. Its Initialize takes the VFX controller in place of a next state,
 * because EnemyStateMachine allows no state change after death, and every hook does nothing by
 * default.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class EnemyDeathSOBase : EnemyState
    {
        public virtual void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyVFXController enemyVFXController)
        {
        }
    
        public override void EnterState()
        {
        }

        public override void OnUpdate()
        {
        }

        public override void StartAnimationEvent(){}

        public override void EndAnimationEvent(){}

    }
}
