/*
 * Shared asset of the player's base values: health, movement and dash, weapon damage and combos,
 * ultimate and special attacks, element effects and four potion hotbar slots. Fields are public
 * and are filled in the inspector. The only setters change the normal and ultimate element types
 * on the asset itself. Because the asset is shared, a change made through them is seen by every
 * object holding this reference.
 */
using VALLATRO.Potion;
using UnityEngine;


namespace VALLATRO.Player
{
    [CreateAssetMenu(fileName = "PlayerStats", menuName = "PlayerStats/PlayerStats")]
    public class PlayerStats : ScriptableObject
    {
        /* ALL THIS VALUES SHOULD NOT CHANGE DURING GAMETIME
         *
         * WHEN CHANGING THIS YOU NEED TO CHANGE THE BaseStats VALUE AS WELL
         *
         */

        [Header("Player")]
        public float _BaseMaxHealth;
        public float _BaseMovementSpeed;
        public float _BaseDashRange;
        public float _BaseDashSpeed;
        public float _BaseDashCooldown;

        [Header("Weapon")] 
        public WeaponEnums _Weapon;
        public float _BaseAttackSpeed;
        public float _BaseMeleeAttackDamage;
        public float _BaseRangeAttackDamage;

        // 1 means a 100% increase. 1.5 a 150% increase
        public float _BaseCombo2PercentageIncrease;
        /// <summary>
        /// Read the same way as Combo2: 0.5 here would mean a 50% increase.
        /// </summary>
        public float _BaseCombo3PercentageIncrease;
        public float _BaseAttackRangeForRangeCombat;

        [Header("Ultimate")]
        public float _BaseUltimateMaxValue;
        
        [Header("Special 1")]
        public float _SpecialAttack1Cooldown;
        public float _SpecialAttack1TeleportDistance;
        public float _BaseSpecialAttackDamage;
        public float _SpecialAttack1Radius;
        
        [Header("Special 2")]
        public float _SpecialAttack2Cooldown;
        public float _SpecialAttack2StayDuration;
        
        /// <summary>
        /// Both element slots can be overwritten at runtime through SetNormalElementType and
        /// SetUltimateElementType below.
        /// </summary>
        [Header("Element")]
        public ElementType _NormalElementType;
        public ElementType _UltimateElementType;
        
        [Header("Water Element")]
        public float _BaseHealPercentage;
        public float _BaseUltimateDurationWater ;
        public float _BaseWaterUltimateDamagePerIntervall;
        public float _BaseWaterUltimateRadius;
        
        [Header("Fire Element")] 
        public float _BaseBurnDamagePerIntervall;
        public float _BaseBurnDuration;
        public float _BaseUltimateDurationFire;
        public float _BaseBurstDamageIncreasePercentage;
        public float _BaseBurstAttackSpeedIncreasePercentage;
        public float _BaseBurstMovementSpeedIncreasePercentage;
        public float _BaseBurstBurnDamageIncreasePercentage;
        public float _BaseBurstIncreaseBurnDuration;
        
        /// <summary>
        /// The four slots are separate fields rather than an array, so code must address each slot
        /// by name.
        /// </summary>
        [Header("HotbarPotions")]
        public SO_PotionData hotbarSlot1;
        public SO_PotionData hotbarSlot2;
        public SO_PotionData hotbarSlot3;
        public SO_PotionData hotbarSlot4;
        
        #region Element Settings

        /// <summary>
        /// Stores the normal element type
        /// </summary>
        /// <param name="elementType">The element type to store</param>
        public void SetNormalElementType(ElementType elementType)
        {
            // Writes the field on this PlayerStats instance, so every object holding the same
            // reference sees the new type.
            _NormalElementType = elementType;
        }

        /// <summary>
        /// Stores the ultimate element type
        /// </summary>
        /// <param name="elementType">The element type to store</param>
        public void SetUltimateElementType(ElementType elementType)
        {
            _UltimateElementType = elementType;
        }
        
        #endregion
    }
}
