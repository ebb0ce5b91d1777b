/*
 * Timed wall that deactivates itself after SpecialAttack2StayDuration. OnDisable resets the timer
 * for the next use. OnEnable replays the wall animation only when the animator is set. On the
 * first enable, OnEnable runs before Start, so _animator is still null.
 */
using UnityEngine;

namespace VALLATRO.Player
{
	/// <summary>
	/// Behaviour script for the wall created when using SpecialAttack2
	/// </summary>
	public class SpecialAttack2_Wall_Behaviour : MonoBehaviour
	{
		float _activeDuration;
		float _passedTime;
		Animator _animator;
		string _wallAnimation = "WallAnimation";

		#region Unity Methods
		void Start()
		{
			_animator = GetComponent<Animator>();
			// Read once in Start, so later changes to the stat do not affect this wall.
			_activeDuration = PlayerCombatHandler.Instance.GetPlayerStatsManager().SpecialAttack2StayDuration;
		}

		private void Update()
		{
			_passedTime += Time.deltaTime;
			if (_passedTime >= _activeDuration)
			{
				gameObject.SetActive(false);
			}
		}
		private void OnEnable()
		{
			if (_animator != null)
			{
				_animator.Play(_wallAnimation);
			}
		}

		private void OnDisable()
		{
			_passedTime = 0;
		}
		#endregion
	}
}
