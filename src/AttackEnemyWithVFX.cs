/*
 * Applies the same trigger damage as a plain enemy attack and plays an impact visual effect each
 * time a Player-tagged collider with an IDamageable is hit.
 */
using UnityEngine;
using UnityEngine.VFX;

namespace VALLATRO
{
    using Enemy;

    public class AttackEnemyWithVFX : MonoBehaviour
    {
        [SerializeField] StatsEnemy statsEnemy;
        [SerializeField] VisualEffect impactVFX;

        private float _damageAmount;
        void Start()
        {
            _damageAmount = statsEnemy.AttackDamage;
        }
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                IDamageable damageable = other.GetComponent<IDamageable>();

                if (damageable != null)
                {
                    damageable.ApplyDamage(_damageAmount);
                    // The effect plays only after damage was applied, so a Player collider without
                    // an IDamageable shows nothing.
                    impactVFX.Play();
                }
            }
        }
    
    }
}
