/*
 * Lets each boss part take hits as its own damageable object while passing all damage, health and
 * phase queries to the one MiniBoss. This way the parts share its health pool and phase.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class MiniBossParts: MonoBehaviour, IDamageable, IDeath
    {


        [SerializeField] private MiniBoss _bossMain;
        [SerializeField] private EnemyStateMachine enemyStateMachine;

        public void ApplyDamage(float damageAmount)
        {
            _bossMain.ApplyDamage(damageAmount);
        }
        
        public void ApplyElementDamage(float damageAmount)
        {
            _bossMain.ApplyElementDamage(damageAmount);
        }

        /// <summary>
        /// Left empty because drops and death handling run in MiniBoss.
        /// </summary>
        public void OnDeath()
        {
        }

        public float GetCurrentHealth()
        {
            return _bossMain.GetCurrentHealth();
        }

        public bool InSecondPhase()
        { 
            return _bossMain.InSecondPhase;
        }
    }
}
