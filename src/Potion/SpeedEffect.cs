/*
 * Multiplies MovementSpeed by EffectValue on Apply and divides by it on End; a speed of 4 with
 * value 1.5 is 6 while active and 4 again afterwards.
 */
using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Potion
{
    public class SpeedEffect : BuffEffect
    {
        public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
        {
            base.Apply(potionData, playerStatsManager);
            _playerStatsManager.MovementSpeed *= _potionData.EffectValue;

            DebugLogger.Log("Applied speed buff.");
        }

        public override void End()
        {
            base.End();
            _playerStatsManager.MovementSpeed /= _potionData.EffectValue;

            DebugLogger.Log("speed reset.");
        }
    }
}
