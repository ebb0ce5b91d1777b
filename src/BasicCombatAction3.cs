/*
 * Runs the third basic combo attack as a player action in the same pattern as the second: starting
 * it crossfades into its animation and boosts the shared attack damage, each update defers to the
 * action handler's combo-3 handling, and stopping it restores the damage saved at start.
 */
using VALLATRO;
using VALLATRO.Player;
using UnityEngine;

public class BasicCombatAction3 : Action
{
    private Animator _animator;
    private readonly string _animationname = "BasicAttack3";
    private readonly float _transitionTime = 0.2f;
    private PlayerActionHandler _actionhandler;
    private PlayerStatsManager _playerStatsManager;
    private float _basicAttackDamage;

    public BasicCombatAction3(PlayerMovement playerController, Animator animator, PlayerActionHandler actionHandler) : base(playerController, animator, actionHandler)
    {
        _animator = animator;
        _actionhandler = actionHandler;
    }

    public override void OnStart()
    {
        base.OnStart();

        _animator.CrossFadeInFixedTime(_animationname, _transitionTime);

        _playerStatsManager = PlayerCombatHandler.Instance.GetPlayerStatsManager();
        _basicAttackDamage = _playerStatsManager.AttackDamage;
        // The new damage is the current AttackDamage plus Combo3PercentageIncrease percent of it,
        // and OnStop writes back the value kept in _basicAttackDamage.
        float percentage = _playerStatsManager.Combo3PercentageIncrease / 100 * _playerStatsManager.AttackDamage;
        float newDamage = _playerStatsManager.AttackDamage + percentage;
        _playerStatsManager.AttackDamage = newDamage;
    }
    
    public override void OnUpdate()
    {
        base.OnUpdate();
        _actionhandler.HandleCombatAction3();
    }

    public override void OnStop()
    {
        base.OnStop();
        _playerStatsManager.AttackDamage = _basicAttackDamage;
    
    }
}
