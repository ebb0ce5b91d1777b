using VALLATRO.Player;

using UnityEngine;
namespace VALLATRO.Player
{
	/// <summary>
	/// Script that handles the trigger of the WaterUltimate
	/// </summary>
	public class WaterUltimateHandler : Singleton<WaterUltimateHandler>
	{
		/// <summary>
		/// Only the radius is changed here; PlayerCombatHandler enables and disables the collider.
		/// </summary>
		[SerializeField] SphereCollider _waterUltimateCollider;
		#region Methods
		/// <summary>
		/// Sets the radius of the WaterUltimate trigger collider
		/// </summary>
		public void SetWaterUltimateRadius(float radius)
		{
			_waterUltimateCollider.radius = radius;
		}
		#endregion
	}
}
