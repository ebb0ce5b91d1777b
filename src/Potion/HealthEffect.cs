using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Potion
{
    /// <summary>
    /// One-off heal that adds EffectValue to CurrentHealth, up to MaxHealth, and shows it on the
    /// health bar. No End override is present, so the heal is kept when the duration expires.
    /// </summary>
    public class HealthEffect : BuffEffect
    {
        public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
        {
            base.Apply(potionData, playerStatsManager);

            _playerStatsManager.CurrentHealth = Mathf.Clamp(_playerStatsManager.CurrentHealth + potionData.EffectValue, 0, _playerStatsManager.MaxHealth);
            PlayerCombatHandler.Instance.UpdateHealthBar();
            DebugLogger.Log("Applied health potion healing");
        }
    }
}
