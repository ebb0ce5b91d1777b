/*
 * Runs the player's action state machine: each ActionType maps to one action object, and Update
 * and FixedUpdate forward to whichever action is current. The Handle methods hold the transition
 * rules for each state, reading the shared InputBuffer, the animation state and the dash cooldown.
 * Checks are tried in order; the first match calls TransitionToAction and returns true, otherwise
 * the method returns false and the state is kept. Start must pick the animator controller and
 * build the action table before Idle starts, and both the controller and the special attack action
 * depend on the equipped weapon.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Player
{
    public class PlayerActionHandler : Singleton<PlayerActionHandler>
    {
        /// <summary>
        /// Keys are added once in SetupPlayerActions; Dictionary.Add throws on a repeated key, so
        /// that method must not run twice.
        /// </summary>
        private Dictionary<ActionType, Action> _actions = new Dictionary<ActionType, Action>();
        private Action _currentAction;

        [SerializeField]
        private BoxCollider _weaponCollider;
        [SerializeField]
        private PlayerMovement _playerMovement;
        [SerializeField]
        private Animator _playeranimator;
        [SerializeField]
        private PlayerCombatHandler _playerCombatHandler;
        [SerializeField]
        private PlayerStatsManager _playerStatsManager;
        [SerializeField]
        private RuntimeAnimatorController[] _animatorControllers;

        private void Start()
        {
            SetAnimationController();
            // Animator.speed scales every clip on this animator, so attack speed also changes walk
            // and idle playback; for example, 1.5 plays all clips half again as fast.
            _playeranimator.speed = _playerStatsManager.AttackSpeed;
            SetupPlayerActions();
            // Idle is started directly rather than through TransitionToAction because there is no
            // previous action to stop yet.
            _currentAction = _actions[ActionType.Idle];
            _currentAction.OnStart();
        }

        /// <summary>
        /// Per-frame work goes to OnUpdate and physics-step work goes to OnFixedUpdate of the same
        /// current action.
        /// </summary>
        private void Update()
        {
            _currentAction.OnUpdate();
        }
        private void FixedUpdate()
        {
            _currentAction.OnFixedUpdate();
        }

        private void SetupPlayerActions()
        {
            _actions.Add(ActionType.Idle, new IdleAction(_playerMovement, _playeranimator, this));
            _actions.Add(ActionType.Walk, new WalkAction(_playerMovement, _playeranimator, this));
            _actions.Add(ActionType.Dash, new DashAction(_playerMovement, _playeranimator, this));
            _actions.Add(ActionType.Combat, new BasicCombatAction(_playerMovement, _playeranimator, this));
            _actions.Add(ActionType.Combat2, new BasicCombatAction2(_playerMovement, _playeranimator, this));
            _actions.Add(ActionType.Combat3, new BasicCombatAction3(_playerMovement, _playeranimator, this));
            // Exactly one SpecialAttack entry is added, for a Melee or a Range weapon; any other
            // weapon leaves that key absent.
            if (_playerStatsManager.CurrentWeapon == WeaponEnums.Melee)
            {
                _actions.Add(ActionType.SpecialAttack, new SpecialAttack_Weapon1(_playerMovement, _playeranimator, this));
            }
            if (_playerStatsManager.CurrentWeapon == WeaponEnums.Range)
            {
                _actions.Add(ActionType.SpecialAttack, new SpecialAttack_Weapon2(_playerMovement, _playeranimator, this));
            }
        }

        public bool HandleIdleAction()
        {
            // Priority from idle is walk, then dash if it is off cooldown, then basic combat, then
            // the special attack.
            if(InputBuffer.IsInputBuffered(ActionType.Walk))
            {
                TransitionToAction(ActionType.Walk);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Dash) && !CooldownHandler.Instance.IsOnCooldown(ActionType.Dash))
            {
                TransitionToAction(ActionType.Dash);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Combat))
            {
                TransitionToAction(ActionType.Combat);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.SpecialAttack))
            {
                TransitionToAction(ActionType.SpecialAttack);
                return true;
            }

            return false;
        }

        public bool HandleWalkAction()
        {
            // Attacking and dashing outrank stopping; the special attack is reached only while
            // Walk input is still buffered, because a missing Walk returns to Idle first.
            if (InputBuffer.IsInputBuffered(ActionType.Combat))
            {
                TransitionToAction(ActionType.Combat);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Dash) && !CooldownHandler.Instance.IsOnCooldown(ActionType.Dash))
            {
                TransitionToAction(ActionType.Dash);
                return true;
            }
            if (!InputBuffer.IsInputBuffered(ActionType.Walk))
            {
                TransitionToAction(ActionType.Idle);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.SpecialAttack))
            {
                TransitionToAction(ActionType.SpecialAttack);
                return true;
            }
            return false;
        }
        public bool HandleDashAction()
        {
            // Leaving a dash for walk, combat or the special attack waits for the animation to
            // report Finished.
            if (InputBuffer.IsInputBuffered(ActionType.Walk) && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Finished)
            {
                TransitionToAction(ActionType.Walk);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Combat) && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Finished)
            {
                TransitionToAction(ActionType.Combat);
                return true;
            }
            // The idle exit does not wait for the animation: with no stick input and no buffered
            // Walk, the dash state is left at once.
            if (InputBuffer.MovementInput == Vector2.zero && !InputBuffer.IsInputBuffered(ActionType.Walk))
            {
                TransitionToAction(ActionType.Idle);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.SpecialAttack) && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Finished)
            {
                TransitionToAction(ActionType.SpecialAttack);
                return true;
            }
            return false;
        }

        public bool HandleCombatAction()
        {
            //Handle CombatAction2
            if (InputBuffer.IsInputBuffered(ActionType.Combat) && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Comboable)
            {
                TransitionToAction(ActionType.Combat2);
                return true;
            }

            // A dash that is off cooldown cancels the attack at any point in the animation, unlike
            // the walk exit below.
            if (InputBuffer.IsInputBuffered(ActionType.Dash) && !CooldownHandler.Instance.IsOnCooldown(ActionType.Dash))
            {
                TransitionToAction(ActionType.Dash);
                return true;
            }
            // Walking out needs the Comboable window and no buffered Combat, so an attack pressed
            // in that window continues the combo instead.
            if (InputBuffer.IsInputBuffered(ActionType.Walk) && !InputBuffer.IsInputBuffered(ActionType.Combat)
                && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Comboable)
            {
                TransitionToAction(ActionType.Walk);
                return true;
            }
            // The special attack may interrupt a combo hit in any animation state; its cooldown is
            // checked when the input is buffered, not here.
            if (InputBuffer.IsInputBuffered(ActionType.SpecialAttack))
            {
                TransitionToAction(ActionType.SpecialAttack);
                return true;
            }
            return false;
        }
        public bool HandleCombatAction2()
        {
            //Handle CombatAction3
            if (InputBuffer.IsInputBuffered(ActionType.Combat) && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Comboable)
            {
                // Chain step: a buffered attack in the Comboable window of the second hit moves on
                // to the third.
                TransitionToAction(ActionType.Combat3);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Dash) && !CooldownHandler.Instance.IsOnCooldown(ActionType.Dash))
            {
                TransitionToAction(ActionType.Dash);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Walk) && !InputBuffer.IsInputBuffered(ActionType.Combat)
                && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Comboable)
            {
                TransitionToAction(ActionType.Walk);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.SpecialAttack))
            {
                TransitionToAction(ActionType.SpecialAttack);
                return true;
            }
            return false;
        }
        public bool HandleCombatAction3()
        {
            //Handle CombatAction loop
            if (InputBuffer.IsInputBuffered(ActionType.Combat) && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Comboable)
            {
                // The third hit loops the chain back to the first, so Combat, Combat2 and Combat3
                // repeat while attacks keep landing in each window.
                TransitionToAction(ActionType.Combat);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Dash) && !CooldownHandler.Instance.IsOnCooldown(ActionType.Dash))
            {
                TransitionToAction(ActionType.Dash);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Walk) && !InputBuffer.IsInputBuffered(ActionType.Combat)
                && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Comboable)
            {
                TransitionToAction(ActionType.Walk);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.SpecialAttack))
            {
                TransitionToAction(ActionType.SpecialAttack);
                return true;
            }
            return false;
        }
        public bool HandleSpecialAttack()
        {
            // Every exit from the special attack waits for Finished and there is no idle exit, so
            // without buffered input the state is kept.
            if (InputBuffer.IsInputBuffered(ActionType.Walk) && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Finished)
            {
                TransitionToAction(ActionType.Walk);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Combat) && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Finished)
            {
                TransitionToAction(ActionType.Combat);
                return true;
            }
            if (InputBuffer.IsInputBuffered(ActionType.Dash) && AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Finished
                && !CooldownHandler.Instance.IsOnCooldown(ActionType.Dash))
            {
                TransitionToAction(ActionType.Dash);
                return true;
            }

            return false;
        }
        public void DeactivateWeaponHitbox()
        {
            // Turning the collider off stops it from raising trigger events.
            _weaponCollider.enabled = false;
        }

        public void TransitionToAction(ActionType actiontype)
        {
            // OnStop of the old action runs before OnStart of the new one, and a transition to the
            // current type stops and restarts the same object. The target type must have been
            // added in SetupPlayerActions.
            _currentAction.OnStop();

            _currentAction = _actions[actiontype];
            _currentAction.OnStart();
        }

        /// <summary>
        /// Exposes the same animator whose controller and speed were set in Start.
        /// </summary>
        public Animator GetCurrentAnimator()
        {
            return _playeranimator;
        }

        private void SetAnimationController()
        {
            // Controller index 0 is used for Melee and index 1 for Range, so the array needs two
            // entries for a ranged weapon.
            if (_playerStatsManager.CurrentWeapon == WeaponEnums.Melee)
            {
                _playeranimator.runtimeAnimatorController = _animatorControllers[0];
            }
            if (_playerStatsManager.CurrentWeapon == WeaponEnums.Range)
            {
                _playeranimator.runtimeAnimatorController = _animatorControllers[1];
            }
        }
    }
}
