/*
 * Timed elemental ultimates that run while their Update is called each frame. Each one drains the
 * ultimate meter in proportion to frame time, so the meter empties over the burst duration. At the
 * end each one calls SetUltimateisActive(false). Fire saves the player's stats, boosts them once,
 * speeds up the animator, and restores everything when time runs out. Water keeps re-enabling the
 * trigger box every 0.5 seconds so it can damage and heal again, then switches it off at the end.
 * Both share and mutate the PlayerStatsManager directly.
 */
using UnityEngine;

using VALLATRO.Player;


namespace VALLATRO.Player
{
    /// <summary>
    /// Base class for all the Elemental Ultimates
    /// </summary>
    public class ElementUltimate
    {
        /// <summary>
        /// Shared with subclasses, although each subclass also declares private fields with the
        /// same names.
        /// </summary>
        protected PlayerCombatHandler _playerCombatHandler;
        protected PlayerStatsManager _playerStatsManager;
        public ElementUltimate(PlayerCombatHandler playerCombatHandler, PlayerStatsManager playerStatsManager)
        {
            _playerCombatHandler = playerCombatHandler;
            _playerStatsManager = playerStatsManager;
        }
        public virtual void Update()
        {

        }
    }
    /// <summary>
    /// Handles the Fire Ultimate Logic
    /// - Increases specific values of the player stats for X seconds
    /// - Increases values: Attackspeed, AttackDamage, MovementSpeed, BurnDamage, BurnDuration
    /// - Plays specific VFX on the player
    /// </summary>
    public class Fire_Ultimate : ElementUltimate
    {
        PlayerCombatHandler _playerCombatHandler;
        PlayerStatsManager _playerStatsManager;
        float _passedTime;
        bool _isActive;
        /// <summary>
        /// Snapshot taken at activation. The restore writes these values back, replacing any other
        /// change made to the same stats during the burst.
        /// </summary>
        float _basicAttackDamage, _basicMovementSpeed, _basicAttackSpeed, _basicBurnDamage, _basicBurnDuration;
        Animator _currentAnimator;

        public Fire_Ultimate(PlayerCombatHandler playerCombatHandler, PlayerStatsManager playerStatsManager) : base(playerCombatHandler, playerStatsManager)
        {
            _playerCombatHandler = playerCombatHandler;
            _playerStatsManager = playerStatsManager;
        }
        public override void Update()
        {
            HandleFireUltimate();
            base.Update();
        }
        /// <summary>
        /// Saves the current player stats and increases them once, keeps them until the duration is reached, then calls "RecoverNormalStats()"
        /// </summary>
        void HandleFireUltimate()
        {
            // Drain example: with a 5 s duration, an UltimateMaxValue of 100 and 0.02 s frames,
            // each frame removes 0.4, and 250 frames remove 100.
            if (_passedTime < _playerStatsManager.BurstDurationFire)
            {
                if (!_isActive)
                {
                    // Cached at activation and reused at the end to reset the animator speed.
                    _currentAnimator = PlayerActionHandler.Instance.GetCurrentAnimator();
                    VFXHandler.Instance.SetFireUltimateVFX(true);
                    SafePlayerStats();
                    IncreasePlayerStats();
                    // Set after the boost, so the animator plays at the increased attack speed.
                    _currentAnimator.speed = _playerStatsManager.AttackSpeed;
                    _isActive = true;
                }
                _passedTime += Time.deltaTime;
                _playerCombatHandler.ReduceUltimateValue((Time.deltaTime / _playerStatsManager.BurstDurationFire) * _playerStatsManager.UltimateMaxValue);
            }
            else
            {
                // Runs on the first Update after the elapsed time reaches the duration. Because
                // the timer resets to 0, a further Update call would start a new burst.
                _passedTime = 0;
                RecoverNormalStats();
                // AttackSpeed has already been restored to its saved value, so the animator speed
                // returns to normal.
                _currentAnimator.speed = _playerStatsManager.AttackSpeed;
                _isActive = false;
                VFXHandler.Instance.SetFireUltimateVFX(false);
                _playerCombatHandler.SetUltimateisActive(false);
            }
        }
        /// <summary>
        /// Saves the current player stats
        /// </summary>
        void SafePlayerStats()
        {
            _basicAttackDamage = _playerStatsManager.AttackDamage;
            _basicAttackSpeed = _playerStatsManager.AttackSpeed;
            _basicBurnDamage = _playerStatsManager.BurnDamagePerIntervall;
            _basicMovementSpeed = _playerStatsManager.MovementSpeed;
            _basicBurnDuration = _playerStatsManager.BurnDuration;

        }
        /// <summary>
        /// Increases current stats depending on the normal stats 
        /// </summary>
        void IncreasePlayerStats()
        {
            // Each increase is the percentage divided by 100, times the saved base value, not the
            // current one.
            var damageIncrease = ((_playerStatsManager.BurstDamageIncreasePercentage / 100) * _basicAttackDamage);
            var attackSpeedIncrease = ((_playerStatsManager.BurstAttackSpeedIncreasePercentage / 100) * _basicAttackSpeed);
            var burnDamageIncrease = ((_playerStatsManager.BurstBurnDamageIncreasePercentage / 100) * _basicBurnDamage);
            var movementSpeedIncrease = ((_playerStatsManager.BurstMovementSpeedIncreasePercentage / 100) * _basicMovementSpeed);
            // Burn duration gets a flat addition rather than a percentage.
            var burnDurationIncrease = _playerStatsManager.BurstIncreaseBurnDuration;


            _playerStatsManager.AttackDamage += damageIncrease;
            _playerStatsManager.AttackSpeed += attackSpeedIncrease;
            _playerStatsManager.BurnDamagePerIntervall += burnDamageIncrease;
            _playerStatsManager.MovementSpeed += movementSpeedIncrease;
            _playerStatsManager.BurnDuration += burnDurationIncrease;
        }
        /// <summary>
        /// Recovers the normal stats of the player
        /// </summary>
        void RecoverNormalStats()
        {
            _playerStatsManager.AttackDamage = _basicAttackDamage;
            _playerStatsManager.MovementSpeed = _basicMovementSpeed;
            _playerStatsManager.AttackSpeed = _basicAttackSpeed;
            _playerStatsManager.BurnDamagePerIntervall = _basicBurnDamage;
            _playerStatsManager.BurnDuration = _basicBurnDuration;
        }

    }
    /// <summary>
    /// Handles the Water Ultimate Logic
    /// - Periodically enables the trigger box that damages enemies and heals the player, for X seconds
    /// - Plays specific VFX on the player
    /// </summary>
    public class Water_Ultimate : ElementUltimate
    {
        PlayerCombatHandler _playerCombatHandler;
        PlayerStatsManager _playerStatsManager;
        /// <summary>
        /// _passedtime counts the whole burst, while _timer counts time since the trigger box was
        /// last enabled.
        /// </summary>
        float _passedtime, _timer;
        bool _isActive;
        float _tick = 0.5f; //tick of 0.5s
        public Water_Ultimate(PlayerCombatHandler playerCombatHandler, PlayerStatsManager playerStatsManager) : base(playerCombatHandler, playerStatsManager)
        {
            _playerCombatHandler = playerCombatHandler;
            _playerStatsManager = playerStatsManager;
        }

        public override void Update()
        {
            base.Update();
            HandleWaterUltimate();
        }
        /// <summary>
        /// Activates and deactivates the waterUltimateTriggerBox of the player after each tick (tick = 0.5)
        /// </summary>
        void HandleWaterUltimate()
        {
            if (_passedtime < _playerStatsManager.BurstDurationWater)
            {
                _passedtime += Time.deltaTime;
                _timer += Time.deltaTime;

                _playerCombatHandler.ReduceUltimateValue((Time.deltaTime / _playerStatsManager.BurstDurationWater) * _playerStatsManager.UltimateMaxValue);

                // The box is on for about 0.5 s, then off for one frame, then re-enabled. Each
                // re-enable lets colliders still inside produce new enter events, which also
                // restarts the VFX each tick.
                if (!_isActive)
                {
                    PlayerCombatHandler.Instance.EnableWaterUltimateTriggerBox(true);
                    WaterUltimateHandler.Instance.SetWaterUltimateRadius(_playerStatsManager.BaseWaterUltimateRadius);
                    VFXHandler.Instance.StartWaterUltimateVFX();
                    _isActive = true;
                }
                if (_timer >= _tick && _isActive)
                {
                    PlayerCombatHandler.Instance.EnableWaterUltimateTriggerBox(false);
                    _timer = 0;
                    _isActive = false;
                }
            }
            else
            {
                // Clears every counter so the next burst starts from zero, and makes sure the box
                // is off.
                _isActive = false;
                _passedtime = 0;
                _timer = 0;
                PlayerCombatHandler.Instance.EnableWaterUltimateTriggerBox(false);
                PlayerCombatHandler.Instance.SetUltimateisActive(false);
            }
        }
    }
}
