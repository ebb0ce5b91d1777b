/*
 * Melee buff whose Apply and End only defer to BuffEffect and log; this class changes no stat
 * itself.
 */
using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Potion
{
    public class MeleeEffect : BuffEffect
    {
        public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
        {
            base.Apply(potionData, playerStatsManager);

            DebugLogger.Log("Applied melee range buff.");
        }

        public override void End()
        {
            base.End();

            DebugLogger.Log("Melee range reset.");
        }
    }
}
