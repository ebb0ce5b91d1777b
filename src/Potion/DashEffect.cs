/*
 * Multiplies DashRange by EffectValue on Apply and divides by it on End, so a range of 5 with
 * value 2 is 10 while active and 5 again afterwards.
 */
using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Potion
{
    public class DashEffect : BuffEffect
    {
        public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
        {
            base.Apply(potionData, playerStatsManager);
            _playerStatsManager.DashRange *= _potionData.EffectValue;

            DebugLogger.Log("Applied dash range buff.");
        }

        public override void End()
        {
            base.End();
            _playerStatsManager.DashRange /= _potionData.EffectValue;

            DebugLogger.Log("Dash range reset.");
        }
    }
}
