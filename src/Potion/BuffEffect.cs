/*
 * Base potion buff: Apply stores the potion data and the stats manager for subclasses, and End
 * only logs that the duration ran out.
 */
using UnityEngine;

namespace VALLATRO.Potion
{
	public class BuffEffect : PotionEffect
	{
		protected PlayerStatsManager _playerStatsManager;
		public override void Apply(SO_PotionData potionData, PlayerStatsManager playerStatsManager)
		{
			_potionData = potionData;
			_playerStatsManager = playerStatsManager;
		}
		
		public override void End()
		{
			DebugLogger.Log("BuffEffect Duration ran out.");
		}
	}
}
