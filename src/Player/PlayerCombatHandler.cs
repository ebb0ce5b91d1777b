/*
 * Keeps the player's health and ultimate charge along with their UI, applies the player's hits to
 * enemies, and spawns ranged attacks from the object pool. Hit colliders become damage through
 * IDamageable and an element effect through EnemyElementHandler. Charge grows through
 * AddUltimateValue; once the Ultimate input is buffered at full charge, the chosen element
 * ultimate's Update runs every frame until SetUltimateisActive(false) is called. Health itself
 * lives in PlayerStatsManager, and ApplyDamage and HealPlayer refresh the bar and text through
 * UpdateHealthBar.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO.Player
{
    public class PlayerCombatHandler : Singleton<PlayerCombatHandler>, IDamageable
    {
        /// <summary>
        /// Only Fire and Water get entries, added in SetupElementUltimate; looking up any other
        /// element throws KeyNotFoundException.
        /// </summary>
        private Dictionary<ElementType, ElementUltimate> _ultimates = new Dictionary<ElementType, ElementUltimate>();

        [Header("UI")]
        [SerializeField]
        private Image _fireUltimateBar;
        [SerializeField]
        private Image _waterUltimateBar;

        /// <summary>
        /// Points at whichever of the two bars SetUltimateUI enabled; it stays unset if the
        /// ultimate element is neither Fire nor Water.
        /// </summary>
        private Image _currentUltimateBarUI;
        [SerializeField]
        private Image _healthBar;
        [SerializeField]
        private TextMeshProUGUI _ultimatevalueUI;
        [SerializeField]
        private TextMeshProUGUI _healthValue;
        [SerializeField]
        private DamageIndicator damageIndicator;

        [Header("Projectile Spawner / Projectile")]
        [SerializeField]
        private GameObject _basicAttack_1_Spawner;
        [SerializeField]
        private GameObject _basicAttack_2_Spawner;
        [SerializeField]
        private GameObject[] _basicAttack_3_Spawner;
        [SerializeField]
        private ObjectPool _objectPool;

        private float _currentUltimateValue;
        private ElementType _currentElement;
        private ElementUltimate _currentUltimate;
        /// <summary>
        /// While this is true, AddUltimateValue ignores new charge and HandleUltimate runs the
        /// ultimate each frame.
        /// </summary>
        private bool _ultimateIsActive;
        private bool _IsInvulnerable;

        [Header("Water Ultimate Trigger Box")]
        [SerializeField]
        private SphereCollider _waterUltimateTriggerBox;

        [Header("Player Stats Manager")]
        [SerializeField]
        private PlayerStatsManager _playerStatsManager;

        private void Awake()
        {
        }
        private void Start()
        {
            // The ultimate table must exist before SetUltimateElement looks up an entry at the end
            // of Start.
            SetupElementUltimate();
            _playerStatsManager.CurrentHealth = _playerStatsManager.MaxHealth;
            _healthValue.text = _playerStatsManager.CurrentHealth.ToString("0") + "/" + _playerStatsManager.MaxHealth.ToString();
            // Health was just set to the maximum, so the bar starts full.
            _healthBar.fillAmount = _playerStatsManager.CurrentHealth / _playerStatsManager.MaxHealth;

            _currentUltimateValue = 0;
            _ultimatevalueUI.text = _currentUltimateValue.ToString("0") + "/" + _playerStatsManager.UltimateMaxValue.ToString();
            _ultimateIsActive = false;

            _waterUltimateTriggerBox.enabled = false;
            _IsInvulnerable = false;

            // All bars are hidden first so SetUltimateUI leaves only the selected element's bar
            // visible; it must run before the fill below, which needs _currentUltimateBarUI.
            DisableUltimateCanvas();
            SetUltimateUI();
            _currentUltimateBarUI.fillAmount = 0;

            SetElement(_playerStatsManager.NormalElementType);
            SetUltimateElement(_playerStatsManager.UltimateElementType);
        }
        private void Update()
        {
            HandleUltimate();
        }
        private void SetElement(ElementType elementType)
        {
            _currentElement = elementType;
        }
        private void SetUltimateElement(ElementType elementType)
        {
            _currentUltimate = _ultimates[elementType];
        }

        private void SetupElementUltimate()
        {
            _ultimates.Add(ElementType.Fire, new Fire_Ultimate(this, _playerStatsManager));
            _ultimates.Add(ElementType.Water, new Water_Ultimate(this, _playerStatsManager));
        }
        public void ApplyDamageToEnemy(Collider other)
        {
            // GetComponent looks only on the collider's own GameObject, and the element is applied
            // even when that object has no IDamageable.
            IDamageable damagableOBJ = other.GetComponent<IDamageable>();
            if (damagableOBJ != null)
            {
                damagableOBJ.ApplyDamage(_playerStatsManager.AttackDamage);
            }
            if (_currentElement != ElementType.None)
            {
                EnemyElementHandler enemyElementHandler = other.GetComponent<EnemyElementHandler>();
                if (enemyElementHandler != null)
                {
                    // The element is set before StartElement so the effect starts with the
                    // player's current element.
                    enemyElementHandler.SetElement(_currentElement);
                    enemyElementHandler.StartElement();
                }
            }
        }
        public void ApplySpecialAttackDamageToEnemy(Collider other)
        {
            // Follows the same path as ApplyDamageToEnemy but uses SpecialAttackDamage.
            IDamageable damagableOBJ = other.GetComponent<IDamageable>();
            if (damagableOBJ != null)
            {
                damagableOBJ.ApplyDamage(_playerStatsManager.SpecialAttackDamage);
            }
            if (_currentElement != ElementType.None)
            {
                EnemyElementHandler enemyElementHandler = other.GetComponent<EnemyElementHandler>();
                if (enemyElementHandler != null)
                {
                    enemyElementHandler.SetElement(_currentElement);
                    enemyElementHandler.StartElement();
                }
            }
        }
        public void ApplyDamage(float damageAmount)
        {
            // Hits are ignored once health is zero or while the player is invulnerable.
            if (_playerStatsManager.CurrentHealth > 0 && !_IsInvulnerable)
            {
                // The indicator shows the full incoming amount, even when it exceeds the health
                // left.
                damageIndicator.DisplayDamage(damageAmount);
                // Clamped to the range 0 to MaxHealth; for example, 10 health taking 25 damage
                // ends at 0, which triggers GameOver below.
                _playerStatsManager.CurrentHealth = Mathf.Clamp(_playerStatsManager.CurrentHealth - damageAmount, 0, _playerStatsManager.MaxHealth);
                UpdateHealthBar();
                if (_playerStatsManager.CurrentHealth == 0)
                {
                    GameOverHandler.Instance.GameOver("You died");
                }
            }
        }
        public void AddUltimateValue(float damage)
        {
            // Charge is refused while it is exactly full or while the ultimate runs; the clamp
            // makes an overshoot land exactly on the maximum, so 95 plus 20 with a max of 100
            // gives 100.
            if (_currentUltimateValue != _playerStatsManager.UltimateMaxValue && _ultimateIsActive == false)
            {
                _currentUltimateValue += damage;
                _currentUltimateValue = Mathf.Clamp(_currentUltimateValue, 0, _playerStatsManager.UltimateMaxValue);
                _currentUltimateBarUI.fillAmount = _currentUltimateValue / _playerStatsManager.UltimateMaxValue;
                _ultimatevalueUI.text = _currentUltimateValue.ToString("0") + "/" + _playerStatsManager.UltimateMaxValue.ToString();
            }
        }
        public void HealPlayer(float healAmount)
        {
            float result = (_playerStatsManager.HealPercentage / 100) * healAmount;
            // Heals only while below the maximum, clamped so health cannot pass MaxHealth.
            if (_playerStatsManager.CurrentHealth < _playerStatsManager.MaxHealth)
            {
                _playerStatsManager.CurrentHealth = Mathf.Clamp(_playerStatsManager.CurrentHealth + result, 0, _playerStatsManager.MaxHealth);
                UpdateHealthBar();
            }
        }
        public void EnableWaterUltimateTriggerBox(bool isEnabled)
        {
            // Toggles the sphere trigger used by the water ultimate; Start leaves it off.
            _waterUltimateTriggerBox.enabled = isEnabled;
        }
        public float GetCurrentHealth()
        {
            return _playerStatsManager.CurrentHealth;
        }
        /// <summary>
        /// Subtracts value from the charge, clamped at zero.
        /// </summary>
        public void ReduceUltimateValue(float value)
        {
            _currentUltimateValue -= value;
            _currentUltimateValue = Mathf.Clamp(_currentUltimateValue, 0, _playerStatsManager.UltimateMaxValue);
            UpdateUltimateBar();
        }
        /// <summary>
        /// HandleUltimate sets this to true; setting it false stops the per-frame ultimate update
        /// and lets charge grow again.
        /// </summary>
        public void SetUltimateisActive(bool isActive)
        {
            _ultimateIsActive = isActive;
        }
        public float GetCurrentUltimateValue()
        {
            return _currentUltimateValue;
        }
        public float GetMaxUltimateValue()
        {
            return _playerStatsManager.UltimateMaxValue;
        }
        public void ApplyElementDamage(float damageAmount)
        {

        }
        public PlayerStatsManager GetPlayerStatsManager()
        {
            return _playerStatsManager;
        }
        private void DisableUltimateCanvas()
        {
            _fireUltimateBar.gameObject.SetActive(false);
            _waterUltimateBar.gameObject.SetActive(false);
        }
        private void SetUltimateUI()
        {
            // Fire is checked first; any element other than Fire or Water enables no bar.
            if (_playerStatsManager.UltimateElementType == ElementType.Fire)
            {
                _fireUltimateBar.gameObject.SetActive(true);
                _currentUltimateBarUI = _fireUltimateBar;
            }
            else if (_playerStatsManager.UltimateElementType == ElementType.Water)
            {
                _waterUltimateBar.gameObject.SetActive(true);
                _currentUltimateBarUI = _waterUltimateBar;
            }
        }
        public void ActivateRangeBasicAttack_1()
        {
            // Position and rotation are set before SetActive(true), so the projectile is enabled
            // already at its spawner.
            GameObject spawnedObj = _objectPool.GetPooledObject_Projectile_1();
            spawnedObj.transform.position = _basicAttack_1_Spawner.transform.position;
            spawnedObj.transform.rotation = _basicAttack_1_Spawner.transform.rotation;
            spawnedObj.SetActive(true);
        }
        public void ActivateRangeBasicAttack_2()
        {
            // Fires one projectile_1 copy per spawner in _basicAttack_3_Spawner, each taking that
            // spawner's position and rotation.
            foreach (GameObject spawner in _basicAttack_3_Spawner)
            {
                GameObject spawnedObj = _objectPool.GetPooledObject_Projectile_1();
                spawnedObj.transform.position = spawner.transform.position;
                spawnedObj.transform.rotation = spawner.transform.rotation;
                spawnedObj.SetActive(true);
            }
        }
        public void ActivateRangeBasicAttack_3()
        {
            // Uses the second projectile type but the first spawner.
            GameObject spawnedObj = _objectPool.GetPooledObject_Projectile_2();
            spawnedObj.transform.position = _basicAttack_1_Spawner.transform.position;
            spawnedObj.transform.rotation = _basicAttack_1_Spawner.transform.rotation;
            spawnedObj.SetActive(true);
        }
        public void Activate_SpecialAttack2_Wall()
        {
            // The wall is a single pooled instance placed at the first spawner.
            GameObject spawnedObj = _objectPool.GetPooledObject_SpecialAttack2_Wall();
            spawnedObj.transform.position = _basicAttack_1_Spawner.transform.position;
            spawnedObj.transform.rotation = _basicAttack_1_Spawner.transform.rotation;
            spawnedObj.SetActive(true);
        }
        public void UpdateHealthBar()
        {
            // For example, 72.6 of 100 gives a fill of 0.726 and the text "73/100", because the
            // "0" format rounds to a whole number.
            _healthBar.fillAmount = (_playerStatsManager.CurrentHealth / _playerStatsManager.MaxHealth);
            _healthValue.text = _playerStatsManager.CurrentHealth.ToString("0") + "/" + _playerStatsManager.MaxHealth.ToString();
        }
        private void UpdateUltimateBar()
        {
            // Uses the same fraction and text format as the health bar, on the bar chosen by
            // SetUltimateUI.
            _currentUltimateBarUI.fillAmount = _currentUltimateValue / _playerStatsManager.UltimateMaxValue;
            _ultimatevalueUI.text = _currentUltimateValue.ToString("0") + "/" + _playerStatsManager.UltimateMaxValue.ToString();
        }
        public void SetInvulnerable(bool IsInvulnerable)
        {
            _IsInvulnerable = IsInvulnerable;
        }
        private void HandleUltimate()
        {
            // Activation needs the charge to equal the maximum exactly, which the clamp in
            // AddUltimateValue makes reachable.
            if (InputBuffer.IsInputBuffered(ActionType.Ultimate) && _currentUltimateValue == _playerStatsManager.UltimateMaxValue)
            {
                SetUltimateisActive(true);
            }
            if(_ultimateIsActive)
            {
                // Runs every frame while active; the ultimate object was built with this handler
                // and the stats manager.
                _currentUltimate.Update();
            }
        }
    }
}
