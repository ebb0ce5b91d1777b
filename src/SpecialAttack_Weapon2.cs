/*
 * Runs the second weapon's special attack as a player action: starting it crossfades into its
 * animation and puts the special attack on cooldown for SpecialAttack2_Cooldown, and each update
 * hands control to the action handler's special-attack logic.
 */
using VALLATRO;
using VALLATRO.Player;
using UnityEngine;

public class SpecialAttack_Weapon2 : Action
{
    private Animator _animator;
    private readonly string _specialAttack = "SpecialAttack2";
    private readonly float _transitionTime = 0.2f;
    private PlayerActionHandler _actionhandler;
    private PlayerStatsManager _playerStatsManager;

    public SpecialAttack_Weapon2(PlayerMovement playerMovement, Animator animator,
        PlayerActionHandler actionHandler) : base(playerMovement, animator, actionHandler)
    {
        _animator = animator;
        _actionhandler = actionHandler;
        // This is fetched in the constructor, so PlayerCombatHandler.Instance must already be
        // usable when the action is created.
        _playerStatsManager = PlayerCombatHandler.Instance.GetPlayerStatsManager();
    }

    public override void OnStart()
    {
        base.OnStart();

        _animator.CrossFadeInFixedTime(_specialAttack, _transitionTime);
        CooldownHandler.Instance.SetOnCooldown(ActionType.SpecialAttack, _playerStatsManager.SpecialAttack2_Cooldown);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        _actionhandler.HandleSpecialAttack();
    }

    public override void OnStop()
    {
        base.OnStop();
    }
}
