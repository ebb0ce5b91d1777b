/*
 * Multiplies SpecialAttack1BaseRadius by EffectValue on Apply and divides it by the same value on
 * End. Example: radius 4 with value 1.5 becomes 6, and End returns it to 4 if nothing else changed
 * it meanwhile.
 */
using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Potion
{
    public class AoERangeEffect : BuffEffect
    {
        public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
        {
            base.Apply(potionData, playerStatsManager);
            _playerStatsManager.SpecialAttack1BaseRadius *= _potionData.EffectValue;

            DebugLogger.Log("Applied AoE range buff.");
        }

        public override void End()
        {
            base.End();
            _playerStatsManager.SpecialAttack1BaseRadius /= _potionData.EffectValue;

            DebugLogger.Log("AoE range reset.");
        }
    }
}
