/*
 * Multiplies AttackRange by EffectValue on Apply and divides it back on End; a range of 8 with
 * value 1.25 is 10 while active.
 */
using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Potion
{
    public class RangeEffect : BuffEffect
    {
        public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
        {
            base.Apply(potionData, playerStatsManager);
            _playerStatsManager.AttackRange *= _potionData.EffectValue;

            DebugLogger.Log("Applied ranged attack range buff.");
        }

        public override void End()
        {
            base.End();
            _playerStatsManager.AttackRange /= _potionData.EffectValue;

            DebugLogger.Log("Ranged attack range reset.");
        }
    }
}
