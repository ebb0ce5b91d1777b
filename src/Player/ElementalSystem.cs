using VALLATRO.Player;

using UnityEngine;

namespace VALLATRO.Player
{
    /// <summary>
    /// Base class for all the Elements. Handles all the methods which should be called at Start and continuously
    /// </summary>
    public class Element
    {
        protected IDamageable _enemy;
        protected PlayerStatsManager _playerStatsManager;

        public Element(IDamageable enemy, PlayerStatsManager playerStatsManager)
        {
            _enemy = enemy;
            _playerStatsManager = playerStatsManager;

        }
        public virtual void Start()
        {

        }
        public virtual void Update()
        {

        }
    }
    /// <summary>
    /// Handles the Fire element logic
    /// </summary>
    public class Fire : Element
    {
        float _currentduration;
        float _passedtime;
        float _tick;
        bool _isActive;

        /// <summary>
        /// Shadows the base fields; this class uses its own copies.
        /// </summary>
        protected IDamageable _enemy;
        protected PlayerStatsManager _playerStatsManager;

        /// <summary>
        /// Each Fire instance keeps the duration and damage set by its own burn start.
        /// </summary>
        float _duration;
        float _elementDamage;

        public Fire(IDamageable enemy, PlayerStatsManager playerStatsManager) : base(enemy, playerStatsManager)
        {
            _enemy = enemy;
            _playerStatsManager = playerStatsManager;
        }

        public override void Start()
        {
            base.Start();
            ElementStartHandler(_playerStatsManager.BurnDuration, _playerStatsManager.BurnDamagePerIntervall);

        }

        public override void Update()
        {
            base.Update();
            if (_isActive)
            {
                HandleFireElement();
            }

        }
        /// <summary>
        /// Sets the values for the element duration, Tick time and damage
        /// </summary>
        void ElementStartHandler(float elementDuration, float elementDamage)
        {
            // A reapplied burn restarts the timer and tick but keeps the earlier duration and
            // damage.
            if (!_isActive)
            {
                _duration = elementDuration;
                _passedtime = 0;
                // First damage tick 0.5 s after the burn is applied.
                _tick = 0.5f;
                _elementDamage = elementDamage;
                _currentduration = _duration;
                _isActive = true;
            }
            else
            {
                _passedtime = 0;
                _tick = 0.5f;
            }
        }
        /// <summary>
        /// Handles the Fire duration as well as calling the ApplyElementDamage method each tick.
        /// </summary>
        void HandleFireElement()
        {
            _passedtime += Time.deltaTime;
            // Example: with a 2 s duration, ticks land at 0.5, 1.0 and 1.5 s, and a final hit at
            // 2.0 s ends the burn.
            if (_passedtime >= _tick && _passedtime < _currentduration)
            {
                _enemy.ApplyElementDamage(_elementDamage);
                _tick += 0.5f;
            }
            else if (_passedtime >= _duration)
            {
                _enemy.ApplyElementDamage(_elementDamage);
                _isActive = false;
            }
        }
    }
    /// <summary>
    /// Handles the Water element logic
    /// </summary>
    public class Water : Element
    {
        protected IDamageable _enemy;
        protected PlayerStatsManager _playerStatsManager;

        public Water(IDamageable enemy, PlayerStatsManager playerStatsManager) : base(enemy, playerStatsManager)
        {
            _enemy = enemy;
            _playerStatsManager = playerStatsManager;
        }

        public override void Start()
        {
            base.Start();
            HandleWaterElement(_playerStatsManager.AttackDamage);
        }

        public override void Update()
        {
        }
        /// <summary>
        /// Adds healing to the player when hitting an enemy
        /// </summary>
        void HandleWaterElement(float basicAttackDamage)
        {
            // The heal equals base attack damage and happens only while the hit enemy is still
            // above zero health.
            if (_enemy.GetCurrentHealth() > 0)
            {
                PlayerCombatHandler.Instance.HealPlayer(basicAttackDamage);
            }
        }
    }

}
