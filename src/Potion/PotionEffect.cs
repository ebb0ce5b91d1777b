/*
 * Base contract for potion effects: Apply starts the effect on the player's stats and End undoes
 * it, and subclasses keep their potion data here.
 */
using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Potion
{
    public abstract class PotionEffect : MonoBehaviour
    {
        protected SO_PotionData _potionData;
        public abstract void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager);
        public abstract void End();
    }
}
