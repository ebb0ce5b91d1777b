using UnityEngine;

using VALLATRO.Player;

namespace VALLATRO.Player
{
    /// <summary>
    /// Behaviour script for the WaterUltimateTrigger
    /// </summary>
    public class WaterUltimateTrigger : MonoBehaviour
    {
        [SerializeField] PlayerStatsManager _playerStatsManager;

        #region Methods
        /// <summary>
        /// Called when the Trigger enters another gameObject. causes damage to this gameobject and heals the player by the amount of damage. there is no limit to overheal
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            var damageable = other.GetComponent<IDamageable>();
            if (damageable != null && damageable.GetCurrentHealth() > 0)
            {
                damageable.ApplyDamage(_playerStatsManager.BurstWaterDamagePerIntervall);
                // Heals by the configured damage amount, not by the damage actually dealt.
                PlayerCombatHandler.Instance.HealPlayer(_playerStatsManager.BurstWaterDamagePerIntervall);
            }
        }
        #endregion
    }
}
