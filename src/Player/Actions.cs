/*
 * Player actions that each pair an animator state with gameplay work. The base Action keeps the
 * movement, animator and action-handler references and offers four empty hooks: OnStart, OnUpdate,
 * OnFixedUpdate and OnStop. Each subclass cross-fades to its animator state in OnStart. Its
 * per-frame hook then calls a PlayerActionHandler method that checks for the next action. Several
 * actions also drive shared singletons (VFXHandler, CooldownHandler, SpecialAttack1Handler) and
 * read or write the static AnimationStateHandler state.
 */
using UnityEngine;

using VALLATRO.Player;

namespace VALLATRO.Player
{
    /// <summary>
    /// Handles all the Actions which can be done and wich correspond to the Animations
    /// </summary>
    public class Action
    {
        /// <summary>
        /// Protected so subclasses can reuse them. Several subclasses still keep private copies of
        /// the same references.
        /// </summary>
        protected Animator _playerAnimator;
        protected PlayerMovement _playerMovement;
        protected PlayerActionHandler _actionHandler;


        /// <summary>
        /// Only stores the references and checks none of them for null. A null argument surfaces
        /// only when a hook first uses it.
        /// </summary>
        public Action(PlayerMovement playerMovement, Animator animator, PlayerActionHandler actionHandler)
        {
            _playerMovement = playerMovement;
            _playerAnimator = animator;
            _actionHandler = actionHandler;
        }

        /// <summary>
        /// Empty default hooks. Every override calls the base version first, so logic added here
        /// runs before the subclass logic.
        /// </summary>
        public virtual void OnStart()
        {

        }

        public virtual void OnUpdate()
        {

        }

        public virtual void OnFixedUpdate()
        {

        }

        public virtual void OnStop()
        {

        }
    }
    /// <summary>
    /// Handles if the basic attack animation should be played
    /// </summary>
    public class BasicCombatAction : Action
    {
        /// <summary>
        /// Must match a state name in the Animator Controller, or the cross-fade finds no state to
        /// play.
        /// </summary>
        readonly string _animationname = "BasicAttack";
        readonly float _transitionTime = 0.2f;

        Animator _animator;
        PlayerActionHandler _actionhandler;

        public BasicCombatAction(PlayerMovement playerMovement, Animator animator, PlayerActionHandler actionHandler) : base(playerMovement, animator, actionHandler)
        {
            _animator = animator;
            _actionhandler = actionHandler;
        }


        public override void OnStart()
        {
            base.OnStart();
            // CrossFadeInFixedTime treats 0.2 as seconds, so the blend takes the same time however
            // long the clip is.
            _animator.CrossFadeInFixedTime(_animationname, _transitionTime);
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            //call action handler method from that action to check for next action 
            _actionhandler.HandleCombatAction();
        }

        public override void OnStop()
        {
            base.OnStop();
            // Only switches the basic-attack VFX off. Leaving this action by any route clears the
            // effect.
            VFXHandler.Instance.SetBasicAttack1VFX(false);
        }
    }
    /// <summary>
    /// Handles if the dash animation should be played
    /// </summary>
    public class DashAction : Action
    {
        Animator _animator;
        PlayerMovement _playerMovement;
        PlayerActionHandler _actionhandler;

        readonly string _animationname = "Dash";
        readonly float _transitionTime = 0.2f;

        public DashAction(PlayerMovement playerMovement, Animator animator, PlayerActionHandler actionHandler) : base(playerMovement, animator, actionHandler)
        {
            _playerMovement = playerMovement;
            _animator = animator;
            _actionhandler = actionHandler;
        }

        public override void OnStart()
        {
            base.OnStart();
            _animator.CrossFadeInFixedTime(_animationname, _transitionTime);
            // The dash movement starts before the VFX plays, both on the same frame as the
            // animation.
            _playerMovement.StartDash();
            VFXHandler.Instance.StartDashVFX();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            // Called every frame of the dash, so the weapon hitbox stays off for as long as the
            // dash runs.
            _actionhandler.DeactivateWeaponHitbox();
            // The handler is consulted only once Dash() returns false. While it returns true, the
            // dash keeps control.
            if (!_playerMovement.Dash())
            {
                _actionhandler.HandleDashAction();
            }
        }
        public override void OnStop()
        {
            base.OnStop();
        }
    }

    /// <summary>
    /// Handles if the idle animation should be played
    /// </summary>
    public class IdleAction : Action
    {
        Animator _animator;
        PlayerActionHandler _actionhandler;
        readonly string _animationname = "Idle";
        readonly float _transitionTime = 0.2f;

        public IdleAction(PlayerMovement playerMovement, Animator animator, PlayerActionHandler actionHandler) : base(playerMovement, animator, actionHandler)
        {
            _animator = animator;
            _actionhandler = actionHandler;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Switches the hitbox off before the blend starts, so idling never carries an active
            // weapon hitbox.
            _actionhandler.DeactivateWeaponHitbox();
            _animator.CrossFadeInFixedTime(_animationname, _transitionTime);
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            _actionhandler.HandleIdleAction();
        }

        public override void OnStop()
        {
            base.OnStop();
        }
    }
    /// <summary>
    /// Handles if the special attack animation should be played
    /// </summary>
    public class SpecialAttack_Weapon1 : Action
    {
        Animator _animator;
        PlayerActionHandler _actionhandler;
        readonly string _specialAttack_Start = "SpecialAttack_Start_Weapon1";
        readonly string _specialAttack_End = "SpecialAttack_End_Weapon1";
        readonly float _transitionTime = 0.2f;
        /// <summary>
        /// Makes the teleport and end animation run once per activation. OnStart resets it to
        /// false.
        /// </summary>
        bool _isActive;
        PlayerStatsManager _playerStatsManager;

        public SpecialAttack_Weapon1(PlayerMovement playerMovement, Animator animator, PlayerActionHandler actionHandler) : base(playerMovement, animator, actionHandler)
        {
            _animator = animator;
            _actionhandler = actionHandler;
            // Read from the PlayerCombatHandler singleton at construction, so that instance must
            // exist before this action is built.
            _playerStatsManager = PlayerCombatHandler.Instance.GetPlayerStatsManager();
        }

        public override void OnStart()
        {
            base.OnStart();
            _isActive = false;
            _animator.CrossFadeInFixedTime(_specialAttack_Start, _transitionTime);

            // The trigger radius and cooldown are set when channeling starts, not when the attack
            // executes. The cooldown therefore counts from the start animation.
            SpecialAttack1Handler.Instance.SetSpecialAttack1Radius(_playerStatsManager.SpecialAttack1BaseRadius);
            CooldownHandler.Instance.SetOnCooldown(ActionType.SpecialAttack, _playerStatsManager.SpecialAttack1_Cooldown);

            VFXHandler.Instance.StartSpecialAttack1_StartVFX();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            _actionhandler.HandleSpecialAttack();
            //execute special attack at end of channeling animation
            if (AnimationStateHandler.GetCurrentAnimationState() == AnimationState.Channeling && !_isActive)
            {
                VFXHandler.Instance.StartSpecialAttack1_EndVFX();
                SpecialAttack();
                // CrossFade, unlike the other calls, treats 0.2 as a fraction of the target
                // state's length rather than as seconds.
                _animator.CrossFade(_specialAttack_End, _transitionTime);
                _isActive = true;
            }
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// Player Teleports X distance forwards if the attack is executed
        /// </summary>
        void SpecialAttack()
        {
            // Looked up on each execution, and the handler's GameObject must carry a Rigidbody.
            // For example, forward (0,0,1) and a distance of 5 move the player 5 units along Z.
            Rigidbody rb = _actionhandler.GetComponent<Rigidbody>();
            var direction = rb.transform.forward * _playerStatsManager.SpecialAttack1_teleportDistance;
            // Writes the transform position directly, so the move is instant rather than a
            // physics-driven motion.
            rb.transform.position += direction;
        }



    }
    /// <summary>
    /// Handles if the walk animation should be played
    /// </summary>
    public class WalkAction : Action
    {
        Animator _animator;
        PlayerMovement _playerMovement;
        PlayerActionHandler _actionhandler;
        readonly string _animationname = "Walk";
        /// <summary>
        /// A shorter blend than the other actions, so walking reacts faster to input.
        /// </summary>
        readonly float _transitionTime = 0.1f;

        public WalkAction(PlayerMovement playerMovement, Animator animator, PlayerActionHandler actionHandler) : base(playerMovement, animator, actionHandler)
        {
            _playerMovement = playerMovement;
            _animator = animator;
            _actionhandler = actionHandler;

        }

        public override void OnStart()
        {
            base.OnStart();
            _actionhandler.DeactivateWeaponHitbox();
            _animator.CrossFadeInFixedTime(_animationname, _transitionTime);
            // Clears the shared animation state on entering walk. The special attack checks this
            // state for Channeling.
            AnimationStateHandler.SetAnimationState(AnimationState.None);
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
        }

        public override void OnFixedUpdate()
        {
            base.OnFixedUpdate();
            // Movement runs on the physics step. When HandleWalkAction returns true, Move is
            // skipped for that step.
            if (!_actionhandler.HandleWalkAction())
            {
                _playerMovement.Move();
            }
        }

        public override void OnStop()
        {
            base.OnStop();
        }

    }
}
