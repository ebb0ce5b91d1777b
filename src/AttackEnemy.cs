/*
 * Deals the enemy's attack damage once each time a Player-tagged collider carrying an IDamageable
 * enters this trigger.
 */
using UnityEngine;

namespace VALLATRO
{
    using Enemy;

    public class AttackEnemy : MonoBehaviour
    {
        [SerializeField] StatsEnemy statsEnemy;

        private float _damageAmount;
    void Start()
        {
            // The amount is cached at Start, so a later change to the stats is not picked up by
            // this attack.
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
            }
        }
    }
}
}
