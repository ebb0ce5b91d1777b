/*
 * Runs the second basic combo attack as a player action: starting it crossfades into its animation
 * and raises the shared attack damage by the combo-2 percentage of its current value, each update
 * hands control to the action handler's combo-2 logic, and stopping it writes the saved damage
 * back and switches off the attack's visual effect.
 */
using VALLATRO;
using VALLATRO.Player;
using UnityEngine;

public class BasicCombatAction2 : Action
{
    private Animator _animator;
    private readonly string _animationname = "BasicAttack2";
    private readonly float _transitionTime = 0.2f;
    private PlayerActionHandler _actionhandler;
    private PlayerStatsManager _playerStatsManager;
    private float _basicAttackDamage;

    public BasicCombatAction2(PlayerMovement playerController, Animator animator, PlayerActionHandler actionHandler) : base(playerController, animator, actionHandler)
    {
        _animator = animator;
        _actionhandler = actionHandler;
    }

    public override void OnStart()
    {
        base.OnStart();

        _animator.CrossFadeInFixedTime(_animationname, _transitionTime);

        _playerStatsManager = PlayerCombatHandler.Instance.GetPlayerStatsManager();
        // Saved before the raise so that OnStop can restore the exact earlier value rather than
        // trying to undo the percentage.
        _basicAttackDamage = _playerStatsManager.AttackDamage;
        float percentage = _playerStatsManager.Combo2PercentageIncrease / 100 * _playerStatsManager.AttackDamage;
        float newDamage = _playerStatsManager.AttackDamage + percentage;
        _playerStatsManager.AttackDamage = newDamage;
    }


    public override void OnUpdate()
    {
        base.OnUpdate();
        _actionhandler.HandleCombatAction2();
    }

    public override void OnStop()
    {
        base.OnStop();
        _playerStatsManager.AttackDamage = _basicAttackDamage;

        VFXHandler.Instance.SetBasicAttack2VFX(false);
    }
}
