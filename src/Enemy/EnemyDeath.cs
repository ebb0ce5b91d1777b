/*
 * Death state that plays the Death animation. On the clip's end event it enables the despawn VFX,
 * calls IDeath.OnDeath on the enemy, and destroys the enemy from OnUpdate half a second later.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemyDeath", menuName = "ScriptableObjects/EnemyDeath")]
    public class EnemyDeath : EnemyDeathSOBase
    {
        private IDeath _enemy;
        
        private Animator _enemyAnimator;
    
        private GameObject _enemyGameObject;

        private EnemyVFXController _enemyVFXController;


        private bool _death;
        /// <summary>
        /// Time.time after which OnUpdate destroys the enemy; only EndAnimationEvent sets it, to
        /// 0.5 s after that event.
        /// </summary>
        private float _deathDestroyTime;

        private static readonly int Death = Animator.StringToHash("Death");

        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyVFXController enemyVFXController)
        {
            _enemyGameObject = enemyGameObject;
            _enemyAnimator = animator;

            // Needs a component implementing IDeath on the enemy root object; without one, the
            // OnDeath call in EndAnimationEvent throws.
            _enemy = _enemyGameObject.GetComponent<IDeath>();
            _enemyVFXController = enemyVFXController;
        }

        public override void EnterState()
        {
            _enemyAnimator.SetTrigger(Death);
        }

        public override void OnUpdate()
        {
            if (_death)
            {
                
                // Example: an end event at Time.time 8.0 sets 8.5, and Destroy runs on the first
                // frame after 8.5.
                if (_deathDestroyTime < Time.time)
                {
                    Destroy(_enemyGameObject);
                }
            }
        }
        public override void ExitState()
        {
        }
        public override void StartAnimationEvent(){}

        public override void EndAnimationEvent()
        {
            _enemyVFXController.EnableDespawnVFX();
            _enemy.OnDeath();
            _death = true;
            _deathDestroyTime = Time.time + 0.5f;
        }
    }
}
