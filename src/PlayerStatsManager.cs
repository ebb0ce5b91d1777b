/*
 * Holds the player's live stats: movement and dash values, four hotbar potion slots, weapon and
 * combo values, ultimate and special-attack settings, element types, and water and fire burst
 * values. Awake copies the starting values from the serialized PlayerStats into private fields.
 * Other components then read and change them through the matching public get/set properties. The
 * properties apply no limits and have no side effects, so a set value stands until something sets
 * it again. Attack damage is picked for the chosen weapon by ChooseDamageValueForWeapon.
 */
using VALLATRO.Player;
using VALLATRO.Potion;
using UnityEngine;
using UnityEngine.UIElements;

namespace VALLATRO
{
    public class PlayerStatsManager : MonoBehaviour
    {
        #region Variables
        /// <summary>
        /// Source of the starting values; Awake reads it, and the properties never write back to
        /// it.
        /// </summary>
        [SerializeField]
        private PlayerStats _playerStats;
        #endregion
        
        [Header("Player")]
        #region Player
        private float _maxHealth;
        /// <summary>
        /// Not set by Awake, so it starts at 0 until another component assigns CurrentHealth.
        /// </summary>
        private float _currentHealth;
        private float _movementSpeed;
        private float _dashRange;
        private float _dashSpeed;
        private float _dashCooldown;

        /// <summary>
        /// None of the four hotbar slots is set by Awake, so each stays null until assigned.
        /// </summary>
        private SO_PotionData _hotbarSlot1;
        private SO_PotionData _hotbarSlot2;
        private SO_PotionData _hotbarSlot3;
        private SO_PotionData _hotbarSlot4;
        #endregion
        
        [Header("Weapon")]
        #region Weapon
        private WeaponEnums _weapon;
        /// <summary>
        /// Seeded from one base value; nothing here ties attack speed to the chosen weapon.
        /// </summary>
        private float _attackSpeed;
        /// <summary>
        /// Set in Awake through ChooseDamageValueForWeapon rather than copied directly.
        /// </summary>
        private float _attackDamage;
        private float _combo2PercentageIncrease;
        private float _combo3PercentageIncrease;
        private float _attackRange;
        #endregion
        
        [Header("Ultimate")]
        #region Special Attack
        private float _ultimateMaxValue;
        /// <summary>
        /// Not set by Awake, so it stays 0 until assigned.
        /// </summary>
        private int _ultimateID;
        #endregion
        
        [Header("Special")]
        #region Special
        private float _specialAttack1_Cooldown;
        private float _specialAttack1_teleportDistance;
        private float _specialAttack1BaseRadius;
        private float _specialAttack2_Cooldown;
        private float _specialAttack2_StayDuration;
        private float _specialAttackDamage;
        #endregion
        
        [Header("Element")]
        #region Element
        private ElementType _normalElementType;
        private ElementType _ultimateElementType;
        #endregion
        
        [Header("Water Element")]
        #region Water Element
        private float _healPercentage;
        private float _burstDurationWater;
        private float _burstWaterDamagePerIntervall;
        private float _baseWaterUltimateRadius;
        #endregion
        
        [Header("Fire Element")]
        #region Fire Element
        private float _burnDamagePerIntervall;
        private float _burnDuration;
        private float _burstDurationFire;
        private float _burstDamageIncreasePercentage;
        private float _burstAttackSpeedIncreasePercentage;
        private float _burstMovementSpeedIncreasePercentage;
        private float _burstBurnDamageIncreasePercentage;
        private float _burstIncreaseBurnDuration;
        #endregion
        
        #region Properties

        /// <summary>
        /// Setting MaxHealth leaves CurrentHealth unchanged, so a lower maximum can leave current
        /// health above it.
        /// </summary>
        public float MaxHealth
        {
            get => _maxHealth;
            set => _maxHealth = value;
        }

        /// <summary>
        /// No clamp: values below 0 or above MaxHealth are stored as given.
        /// </summary>
        public float CurrentHealth
        {
            get => _currentHealth;
            set => _currentHealth = value;
        }

        public float MovementSpeed
        {
            get => _movementSpeed;
            set => _movementSpeed = value;
        }

        public float DashRange
        {
            get => _dashRange;
            set => _dashRange = value;
        }

        public float DashSpeed
        {
            get => _dashSpeed;
            set => _dashSpeed = value;
        }

        public float DashCooldown
        {
            get => _dashCooldown;
            set => _dashCooldown = value;
        }

        /// <summary>
        /// Any hotbar slot may be null; these properties do not check for an empty slot.
        /// </summary>
        public SO_PotionData HotbarSlot1
        {
            get => _hotbarSlot1;
            set => _hotbarSlot1 = value;
        }

        public SO_PotionData HotbarSlot2
        {
            get => _hotbarSlot2;
            set => _hotbarSlot2 = value;
        }

        public SO_PotionData HotbarSlot3
        {
            get => _hotbarSlot3;
            set => _hotbarSlot3 = value;
        }

        public SO_PotionData HotbarSlot4
        {
            get => _hotbarSlot4;
            set => _hotbarSlot4 = value;
        }

        /// <summary>
        /// Setting this does not update AttackDamage; call ChooseDamageValueForWeapon afterwards to
        /// load the matching base damage.
        /// </summary>
        public WeaponEnums CurrentWeapon
        {
            get => _weapon;
            set => _weapon = value;
        }

        public float AttackSpeed
        {
            get => _attackSpeed;
            set => _attackSpeed = value;
        }

        /// <summary>
        /// A value set here is replaced when ChooseDamageValueForWeapon runs with Melee or Range.
        /// </summary>
        public float AttackDamage
        {
            get => _attackDamage;
            set => _attackDamage = value;
        }

        /// <summary>
        /// Combo values are stored as given; how they scale damage is up to the code that reads
        /// them.
        /// </summary>
        public float Combo2PercentageIncrease
        {
            get => _combo2PercentageIncrease;
            set => _combo2PercentageIncrease = value;
        }

        public float Combo3PercentageIncrease
        {
            get => _combo3PercentageIncrease;
            set => _combo3PercentageIncrease = value;
        }

        /// <summary>
        /// Shared by both weapons; Awake fills it from the range-combat base value even when the
        /// weapon is Melee.
        /// </summary>
        public float AttackRange
        {
            get => _attackRange;
            set => _attackRange = value;
        }

        public float UltimateMaxValue
        {
            get => _ultimateMaxValue;
            set => _ultimateMaxValue = value;
        }

        public int UltimateID
        {
            get => _ultimateID;
            set => _ultimateID = value;
        }

        /// <summary>
        /// Cooldowns are stored as given; no timing is tracked here.
        /// </summary>
        public float SpecialAttack1_Cooldown
        {
            get => _specialAttack1_Cooldown;
            set => _specialAttack1_Cooldown = value;
        }

        public float SpecialAttack1_teleportDistance
        {
            get => _specialAttack1_teleportDistance;
            set => _specialAttack1_teleportDistance = value;
        }

        public float SpecialAttack1BaseRadius
        {
            get => _specialAttack1BaseRadius;
            set => _specialAttack1BaseRadius = value;
        }

        public float SpecialAttack2_Cooldown
        {
            get => _specialAttack2_Cooldown;
            set => _specialAttack2_Cooldown = value;
        }

        public float SpecialAttack2StayDuration
        {
            get => _specialAttack2_StayDuration;
            set => _specialAttack2_StayDuration = value;
        }

        public float SpecialAttackDamage
        {
            get => _specialAttackDamage;
            set => _specialAttackDamage = value;
        }

        public ElementType NormalElementType
        {
            get => _normalElementType;
            set => _normalElementType = value;
        }

        /// <summary>
        /// Separate from NormalElementType; setting one leaves the other as it was.
        /// </summary>
        public ElementType UltimateElementType
        {
            get => _ultimateElementType;
            set => _ultimateElementType = value;
        }

        public float HealPercentage
        {
            get => _healPercentage;
            set => _healPercentage = value;
        }

        public float BurstDurationWater
        {
            get => _burstDurationWater;
            set => _burstDurationWater = value;
        }

        public float BurstWaterDamagePerIntervall
        {
            get => _burstWaterDamagePerIntervall;
            set => _burstWaterDamagePerIntervall = value;
        }

        public float BaseWaterUltimateRadius
        {
            get => _baseWaterUltimateRadius;
            set => _baseWaterUltimateRadius = value;
        }

        public float BurnDamagePerIntervall
        {
            get => _burnDamagePerIntervall;
            set => _burnDamagePerIntervall = value;
        }

        public float BurnDuration
        {
            get => _burnDuration;
            set => _burnDuration = value;
        }

        public float BurstDurationFire
        {
            get => _burstDurationFire;
            set => _burstDurationFire = value;
        }

        /// <summary>
        /// The four fire burst increase values are stored as plain numbers, and this class applies
        /// none of them.
        /// </summary>
        public float BurstDamageIncreasePercentage
        {
            get => _burstDamageIncreasePercentage;
            set => _burstDamageIncreasePercentage = value;
        }

        public float BurstAttackSpeedIncreasePercentage
        {
            get => _burstAttackSpeedIncreasePercentage;
            set => _burstAttackSpeedIncreasePercentage = value;
        }

        public float BurstMovementSpeedIncreasePercentage
        {
            get => _burstMovementSpeedIncreasePercentage;
            set => _burstMovementSpeedIncreasePercentage = value;
        }

        public float BurstBurnDamageIncreasePercentage
        {
            get => _burstBurnDamageIncreasePercentage;
            set => _burstBurnDamageIncreasePercentage = value;
        }

        public float BurstIncreaseBurnDuration
        {
            get => _burstIncreaseBurnDuration;
            set => _burstIncreaseBurnDuration = value;
        }
        #endregion
        
        /// <summary>
        /// Runs before any Start in the scene, so components that read these properties in Start
        /// see the seeded values. Each line writes to this component's own field, so later property
        /// changes never reach _playerStats.
        /// </summary>
        private void Awake()
        {
            MaxHealth = _playerStats._BaseMaxHealth;
            MovementSpeed = _playerStats._BaseMovementSpeed;
            DashRange = _playerStats._BaseDashRange;
            DashSpeed = _playerStats._BaseDashSpeed;
            DashCooldown = _playerStats._BaseDashCooldown;

            CurrentWeapon = _playerStats._Weapon;
            // One base attack speed is used for both weapons.
            AttackSpeed = _playerStats._BaseAttackSpeed;
            // This must run after CurrentWeapon is set, as it reads the weapon from there.
            ChooseDamageValueForWeapon();
            Combo2PercentageIncrease = _playerStats._BaseCombo2PercentageIncrease;
            Combo3PercentageIncrease = _playerStats._BaseCombo3PercentageIncrease;
            AttackRange = _playerStats._BaseAttackRangeForRangeCombat;

            UltimateMaxValue = _playerStats._BaseUltimateMaxValue;

            SpecialAttack1_Cooldown = _playerStats._SpecialAttack1Cooldown;
            SpecialAttack2_Cooldown = _playerStats._SpecialAttack2Cooldown;
            SpecialAttack1_teleportDistance = _playerStats._SpecialAttack1TeleportDistance;
            SpecialAttack2StayDuration = _playerStats._SpecialAttack2StayDuration;
            SpecialAttackDamage = _playerStats._BaseSpecialAttackDamage;
            SpecialAttack1BaseRadius = _playerStats._SpecialAttack1Radius;
            BaseWaterUltimateRadius = _playerStats._BaseWaterUltimateRadius;

            NormalElementType = _playerStats._NormalElementType;
            UltimateElementType = _playerStats._UltimateElementType;

            HealPercentage = _playerStats._BaseHealPercentage;
            // Both water burst values come from the ultimate-named fields of _playerStats, as do
            // the fire burst duration values further down.
            BurstDurationWater = _playerStats._BaseUltimateDurationWater;
            BurstWaterDamagePerIntervall = _playerStats._BaseWaterUltimateDamagePerIntervall;

            BurnDamagePerIntervall = _playerStats._BaseBurnDamagePerIntervall;
            BurnDuration = _playerStats._BaseBurnDuration;
            BurstDurationFire = _playerStats._BaseUltimateDurationFire;
            BurstDamageIncreasePercentage = _playerStats._BaseBurstDamageIncreasePercentage;
            BurstAttackSpeedIncreasePercentage = _playerStats._BaseBurstAttackSpeedIncreasePercentage;
            BurstMovementSpeedIncreasePercentage = _playerStats._BaseBurstMovementSpeedIncreasePercentage;
            BurstBurnDamageIncreasePercentage = _playerStats._BaseBurstBurnDamageIncreasePercentage;
            BurstIncreaseBurnDuration = _playerStats._BaseBurstIncreaseBurnDuration;
        }

        /// <summary>
        /// Picks the base damage for the current weapon. For any other weapon value,
        /// AttackDamage is left as it was, which is zero on first call.
        /// </summary>
        public void ChooseDamageValueForWeapon()
        {
            // For example, with CurrentWeapon set to Range and _BaseRangeAttackDamage at 12,
            // AttackDamage becomes 12, whatever it held before.
            if (CurrentWeapon == WeaponEnums.Melee)
            {
                AttackDamage = _playerStats._BaseMeleeAttackDamage;
            } else if (CurrentWeapon == WeaponEnums.Range)
            {
                AttackDamage = _playerStats._BaseRangeAttackDamage;
            }
        }
    }
}
