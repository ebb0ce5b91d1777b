/*
 * Scales SpecialAttack1BaseRadius by EffectValue on Apply and divides it back on End;
 * AoERangeEffect scales the same stat, so with both active the radius is multiplied twice.
 */
using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Potion
{
    public class TeleportEffect : BuffEffect
    {
        public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
        {
            base.Apply(potionData, playerStatsManager);
            _playerStatsManager.SpecialAttack1BaseRadius *= _potionData.EffectValue;

            DebugLogger.Log("Applied teleport range buff.");
        }

        public override void End()
        {
            base.End();
            _playerStatsManager.SpecialAttack1BaseRadius /= _potionData.EffectValue;

            DebugLogger.Log("Teleport range reset.");
        }
    }
}
