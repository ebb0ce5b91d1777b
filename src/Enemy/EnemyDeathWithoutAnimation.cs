/*
 * Death state for enemies without a death clip: entering it calls IDeath.OnDeath and destroys the
 * enemy at once, with no animation or VFX.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyDeathWithoutAnimation", menuName = "ScriptableObjects/EnemyDeathWithoutAnimation")]
    public class EnemyDeathWithoutAnimation : EnemyDeathSOBase
    {
        private IDeath _enemy;
            
        private GameObject _enemyGameObject;


        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyVFXController enemyVFXController)
        {
            _enemyGameObject = enemyGameObject;


            _enemy = _enemyGameObject.GetComponent<IDeath>();
        }

        /// <summary>
        /// Runs from ChangeStateDeath. OnDeath comes before Destroy, and Destroy takes effect only
        /// at the end of the frame, so the IDeath component still exists during the call.
        /// </summary>
        public override void EnterState()
        {
            _enemy.OnDeath();
            Destroy(_enemyGameObject);
        }

        public override void OnUpdate()
        {
        }

        public override void ExitState()
        {
        }
        public override void StartAnimationEvent(){}

        public override void EndAnimationEvent()
        {
        }
    }
}
