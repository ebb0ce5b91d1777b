/*
 * Shared tuning asset for an enemy type. Designers fill the serialized fields, and code reads them
 * through matching read-only properties. Several enemies can reference one asset, so it holds no
 * per-enemy state. EnemyBase and MiniBoss copy MaxHealth into their own health field and subtract
 * from that copy.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "StatsEnemy", menuName = "ScriptableObjects/StatsEnemy")]
    public class StatsEnemy : ScriptableObject
    {
         [SerializeField] private float maxHealth;
         [SerializeField] private float attackDamage;
         [SerializeField] private float attackSpeed;
         [SerializeField] private float attackRange;
         [SerializeField] private float rotationSpeed;
         [SerializeField] private float knockBack;
         [SerializeField] private float transitionTimeDelay;
         
         [Header("Charge Settings")]
         [SerializeField] private float chargeDuration;
         [SerializeField] private float chargeSpeed;
         [SerializeField] private float timeBetweenConsecutiveCharges;
         [SerializeField] private float consecutiveChargesAmount;
         
         [Header("Ranged Settings")]
         [SerializeField] private float runFromPlayerRange;
         [SerializeField] private int burstSize;
         [SerializeField] private float timeBetweenBurstShoots;
         [SerializeField] private string projectileType;

         [Header("Boss")]
         [SerializeField] private float phaseTransitionHealth;


         /// <summary>
         /// Starting health. MiniBoss also divides current health by its copy of this value to fill
         /// the health bar.
         /// </summary>
         public float MaxHealth => maxHealth;

         public float AttackDamage => attackDamage;

         public float AttackSpeed => attackSpeed;

         public float AttackRange => attackRange;

         public float RotationSpeed => rotationSpeed;

         public float KnockBack => knockBack;

         public float TransitionTimeDelay => transitionTimeDelay;

         public float ChargeDuration => chargeDuration;

         public float ChargeSpeed => chargeSpeed;

         public float TimeBetweenConsecutiveCharges => timeBetweenConsecutiveCharges;

         public float ConsecutiveChargesAmount => consecutiveChargesAmount;

         public float RunFromPlayerRange => runFromPlayerRange;

         public int BurstSize => burstSize;

         public float TimeBetweenBurstShoots => timeBetweenBurstShoots;

         public string ProjectileType => projectileType;

         /// <summary>
         /// An absolute health value, not a fraction. MiniBoss enters its second phase once current
         /// health is at or below it. For example, max 200 with 80 here switches phases after 120
         /// damage.
         /// </summary>
         public float PhaseTransitionHealth => phaseTransitionHealth;
    }
}
