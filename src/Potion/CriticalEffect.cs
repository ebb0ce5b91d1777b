/*
 * Critical buff whose Apply and End only defer to BuffEffect and log; this class changes no stat
 * itself.
 */
using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Potion
{
    public class CriticalEffect : BuffEffect
    {
        public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
        {
            base.Apply(potionData, playerStatsManager);

            DebugLogger.Log("Applied critical chance buff.");
        }

        public override void End()
        {
            base.End();

            DebugLogger.Log("Critical chance reset.");
        }
    }
}
