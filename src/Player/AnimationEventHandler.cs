/*
 * Bridges animation timing to gameplay: each public method is a parameterless hook that does one
 * thing. It flips one hitbox collider, sets the shared animation state, or forwards a single call
 * to PlayerCombatHandler, VFXHandler, the action handler or the sound handler. Parameterless
 * public methods are the shape Unity animation events can call by name. The colliders start
 * disabled and only these hooks switch them, so each Activate must be followed by its matching
 * Deactivate or that hitbox stays live.
 */
using UnityEngine;

namespace VALLATRO.Player
{
    public class AnimationEventHandler : MonoBehaviour
    {
        [SerializeField] private PlayerActionHandler _playerActionHandler;
        [SerializeField] private BoxCollider _attackCollider;
        [SerializeField] private SphereCollider _specialAttackCollider;
        [SerializeField] private SphereCollider _basicAttack3Collider;
        [SerializeField] private PlayerSoundHandler _playerSoundHandler;

        /// <summary>
        /// Turns all three hitboxes off at start, so none of them registers hits until an Activate
        /// hook runs.
        /// </summary>
        private void Start()
        {
            _attackCollider.enabled = false;
            _specialAttackCollider.enabled = false;
            _basicAttack3Collider.enabled = false;
        }

        public void ActivateWeaponHitbox()
        {
            _attackCollider.enabled = true;
        }

        public void ActivateWeaponHitbox3()
        {
            _basicAttack3Collider.enabled = true;
        }
        public void DeactivateWeaponHitbox3()
        {
            _basicAttack3Collider.enabled = false;
        }

        public void DeactivateWeaponHitbox()
        {
            _attackCollider.enabled = false;
        }

        public void ActivateSpecialAttackHitbox()
        {
            _specialAttackCollider.enabled = true;
        }

        public void DeactivateSpecialAttackHitbox()
        {
            _specialAttackCollider.enabled = false;
        }

        /// <summary>
        /// The ranged and wall hooks only forward to PlayerCombatHandler.Instance, which has to
        /// exist when the hook fires.
        /// </summary>
        public void ActivateRangeBasicAttack_1()
        {
            PlayerCombatHandler.Instance.ActivateRangeBasicAttack_1();
        }
        public void ActivateRangeBasicAttack_2()
        {
            PlayerCombatHandler.Instance.ActivateRangeBasicAttack_2();
        }
        public void ActivateRangeBasicAttack_3()
        {
            PlayerCombatHandler.Instance.ActivateRangeBasicAttack_3();
        }

        public void ActivateSpecialAttack2_Wall()
        {
            PlayerCombatHandler.Instance.Activate_SpecialAttack2_Wall();
        }

        /// <summary>
        /// These four hooks write the static state that AnimationStateHandler hands to other code;
        /// the previous state is not checked, so the last hook to fire wins.
        /// </summary>
        public void SetAnimationStateToAttacking()
        {
            AnimationStateHandler.SetAnimationState(AnimationState.Attacking);
        }

        public void SetAnimationStateToComboable()
        {
            AnimationStateHandler.SetAnimationState(AnimationState.Comboable);
        }

        public void SetAnimationStateToFinished()
        {
            AnimationStateHandler.SetAnimationState(AnimationState.Finished);
        }

        public void SetAnimationStateToChanneling()
        {
            AnimationStateHandler.SetAnimationState(AnimationState.Channeling);
        }

        public void SetToIdleState()
        {
            _playerActionHandler.TransitionToAction(ActionType.Idle);
        }

        /// <summary>
        /// Invulnerability stays on until SetPlayerIsDamagable passes false to the same
        /// SetInvulnerable call.
        /// </summary>
        public void SetPlayerIsNotDamagable()
        {
            PlayerCombatHandler.Instance.SetInvulnerable(true);
        }

        public void SetPlayerIsDamagable()
        {
            PlayerCombatHandler.Instance.SetInvulnerable(false);
        }

        public void PlayFootStepSound()
        {
            _playerSoundHandler.PlayFootstep();
        }

        /// <summary>
        /// This hook only turns the effect on; nothing in this class passes false for it.
        /// </summary>
        public void ActivateBasicAttack1VFX()
        {
            VFXHandler.Instance.SetBasicAttack1VFX(true);
        }

        public void ActivateBasicAttack2VFX()
        {
            VFXHandler.Instance.SetBasicAttack2VFX(true);
        }

        public void StartBasicAttack3()
        {
            VFXHandler.Instance.StartBasicAttack3();
        }
    }
}
