/*
 * Projectile that is reused by deactivating it rather than destroying it. OnEnable resets its
 * distance and velocity and pushes it forward. FixedUpdate estimates distance from speed and time
 * and disables it at the attack range. A trigger hit applies damage and disables it after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using VALLATRO.Player;
using UnityEngine;

namespace VALLATRO.Player
{
	/// <summary>
	/// Behaviour script for the projectiles of rangeweapon1
	/// </summary>
	public class RangeCombatApplyDamage : MonoBehaviour
	{
		PlayerStatsManager _playerStatsManager;
		[SerializeField] float speed;
		/// <summary>
		/// Estimated as speed multiplied by elapsed time, not measured from position. For example,
		/// speed 20 and range 10 give 0.4 per 0.02 s step, so it disables after 25 steps.
		/// </summary>
		float traveledDistance;
		[SerializeField] Rigidbody _rb;
		[SerializeField] float _disableTime;

		#region Unity Methods
		void Start()
		{
			_playerStatsManager = PlayerCombatHandler.Instance.GetPlayerStatsManager();
		}

		void FixedUpdate()
		{
			traveledDistance += speed * Time.fixedDeltaTime;
			if (traveledDistance >= _playerStatsManager.AttackRange)
			{
				gameObject.SetActive(false);
			}
		}

		void OnEnable()
		{
			traveledDistance = 0;
			// Zeroed so velocity left from a previous flight doesn't add to the new push.
			// VelocityChange ignores mass.
			_rb.velocity = Vector3.zero;
			LaunchProjectile();
		}
		#endregion
		#region Methods
		void LaunchProjectile()
		{
			_rb.AddForce(transform.forward * speed, ForceMode.VelocityChange);
		}
		private void OnTriggerEnter(Collider other)
		{
			PlayerCombatHandler.Instance.ApplyDamageToEnemy(other);

			// Each collider entered applies damage and starts another delayed disable.
			StartCoroutine(DisableProjectileAfterHit());
		}

		IEnumerator DisableProjectileAfterHit()
		{
			yield return new WaitForSeconds(_disableTime);
			this.gameObject.SetActive(false);
		}
		#endregion
	}
}
