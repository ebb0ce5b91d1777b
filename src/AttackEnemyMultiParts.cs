/*
 * Lets several trigger colliders on one enemy share a single hit. The first part to touch the
 * Player damages it, then marks itself and every listed sibling part as having attacked, so later
 * contacts from any of them do nothing while the flag stays set.
 */
using UnityEngine;

namespace VALLATRO
{
    using Enemy;
    public class AttackEnemyMultiParts : MonoBehaviour
    {
        [SerializeField] StatsEnemy statsEnemy;
        [SerializeField] AttackEnemyMultiParts[] otherAttackParts;
        
        private float _damageAmount;
        private bool _alreadyAttacked;

        void Start()
        {
            _damageAmount = statsEnemy.AttackDamage;
        
        }
        /// <summary>
        /// Sibling parts call this with true after they land a hit; nothing in this class sets the
        /// flag back to false, so that has to come from outside.
        /// </summary>
        public void AlreadyAttacked(bool alreadyAttacked)
        {
            _alreadyAttacked = alreadyAttacked;
        }

        private void OnTriggerEnter(Collider other)
        {
            if(other.CompareTag("Player") && !_alreadyAttacked)
            {
                IDamageable damageable = other.GetComponent<IDamageable>();

                if (damageable != null)
                {
                    damageable.ApplyDamage(_damageAmount);

                    // The sibling list is filled in the inspector; this part's own flag is set
                    // separately below.
                    foreach (var otherPart in otherAttackParts)
                    {
                        otherPart.AlreadyAttacked(true);
                    }
                
                    _alreadyAttacked = true;
                }
            }
        }
    }
}
