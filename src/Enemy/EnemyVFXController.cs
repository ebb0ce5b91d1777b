/*
 * Gives animation events one place to toggle an enemy's alive, impact and despawn effect objects
 * and to play its attack and death sounds.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class EnemyVFXController : MonoBehaviour
    {
        //VFX
        [SerializeField] private GameObject aliveVFX;
        [SerializeField] private GameObject impactVFX;
        [SerializeField] private GameObject despawnVFX;
        
        //Sound
        [SerializeField]
        private EnemySoundHandler _enemySoundHandler;
        
        #region Animation Events

            //VFX
            public void EnableAliveVFX() => aliveVFX.SetActive(true);
            public void DisableAliveVFX() => aliveVFX.SetActive(false);
            public void EnableImpactVFX() => impactVFX.SetActive(true);
            public void DisableImpactVFX() => impactVFX.SetActive(false);
            public void EnableDespawnVFX() => despawnVFX.SetActive(true);
            public void DisableDespawnVFX() => despawnVFX.SetActive(false);
            
            //Sound
            public void PlayAttackSound() => _enemySoundHandler.PlayAttackSound();
            /// <summary>
            /// Sound calls pass straight to the assigned EnemySoundHandler. Each VFX method only
            /// sets its object's active state, so enable and disable calls must be paired by
            /// whatever triggers them.
            /// </summary>
            public void PlayDeathSound() => _enemySoundHandler.PlayDeathSound();

        #endregion
    }
}
