/*
 * Death state that plays the Death animation. On the clip's end event it calls IDeath.OnDeath and
 * destroys the enemy at once, with no despawn effect and no delay.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyDeathWithoutVFX", menuName = "ScriptableObjects/EnemyDeathWithoutVFX")]
    public class EnemyDeathWithoutVFX : EnemyDeathSOBase
    {
        private IDeath _enemy;
        
        private Animator _enemyAnimator;
    
        private GameObject _enemyGameObject;

        private EnemyVFXController _enemyVFXController;

        private static readonly int Death = Animator.StringToHash("Death");

        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyVFXController enemyVFXController)
        {
            _enemyGameObject = enemyGameObject;
            _enemyAnimator = animator;

            _enemy = _enemyGameObject.GetComponent<IDeath>();
        }

        public override void EnterState()
        {
            // The trigger starts the Death clip; removing the enemy waits for that clip's end
            // event.
            _enemyAnimator.SetTrigger(Death);
        }

        public override void OnUpdate()
        {
        }
        public override void ExitState()
        {
        }
        public override void StartAnimationEvent(){}

        /// <summary>
        /// Reached through EnemyStateMachine.EndAnimationEvent while this is the current state; if
        /// the Death clip has no end event, the enemy is never removed.
        /// </summary>
        public override void EndAnimationEvent()
        {
            _enemy.OnDeath();
            Destroy(_enemyGameObject);
        }
    }
}
