/*
 * Scales the four damage stats by EffectValue while the potion lasts and divides them back on End.
 */
using UnityEngine;
using VALLATRO.Player;

namespace VALLATRO.Potion
{
    public class DamageEffect : BuffEffect
    {
        public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
        {
            base.Apply(potionData, playerStatsManager);
            // Example: AttackDamage 10 with EffectValue 1.5 becomes 15, and End divides it back to
            // 10 if no other change hit that stat in between.
            _playerStatsManager.AttackDamage *= _potionData.EffectValue;
            _playerStatsManager.SpecialAttackDamage *= _potionData.EffectValue;
            _playerStatsManager.BurnDamagePerIntervall *= _potionData.EffectValue;
            _playerStatsManager.BurstWaterDamagePerIntervall *= _potionData.EffectValue;

            DebugLogger.Log("Applied damage Buff.");
        }

        public override void End()
        {
            base.End();
            _playerStatsManager.AttackDamage /= _potionData.EffectValue;
            _playerStatsManager.SpecialAttackDamage /= _potionData.EffectValue;
            _playerStatsManager.BurnDamagePerIntervall /= _potionData.EffectValue;
            _playerStatsManager.BurstWaterDamagePerIntervall /= _potionData.EffectValue;

            DebugLogger.Log("Damage reset.");
        }
    }
}
