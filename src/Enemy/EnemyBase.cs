/*
 * Holds one regular enemy's health and handles its hits and loot. ApplyDamage and
 * ApplyElementDamage lower health and feed the player's ultimate while the enemy survives. At zero
 * or below they move the EnemyStateMachine to its death state. OnDeath then drops one random item
 * near the enemy and reports to the EnemySpawner set through the EnemySpawner property, which may
 * open the room's exits. Health is filled from the shared StatsEnemy asset in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using VALLATRO.Player;

namespace VALLATRO.Enemy
{
    public class EnemyBase : MonoBehaviour, IDamageable, IDeath
    {
        [SerializeField] private StatsEnemy statsEnemy;
        [SerializeField] private EnemyStateMachine enemyStateMachine;
        [SerializeField] private DamageIndicator damageIndicator;
        private float _currentHealth;
        private float _attackDamage;
        private VALLATRO.Enemy.EnemySpawner _enemySpawner;

        [SerializeField] private List<GameObject> _items;
        private Vector3 _originPosition;

        public Vector3 OriginPosition => _originPosition;

        /// <summary>
        /// Recorded on every enable, so after a reactivation it holds where the enemy was at that
        /// moment, not where it first spawned.
        /// </summary>
        private void OnEnable()
        {
            _originPosition = transform.position;
        }

        public EnemyStateMachine EnemyStateMachine => enemyStateMachine;

        public StatsEnemy StatsEnemy => statsEnemy;

        /// <summary>
        /// Write-only. EnemySpawner.SpawnEnemy assigns it right after instantiating, and OnDeath
        /// reports back through it.
        /// </summary>
        public VALLATRO.Enemy.EnemySpawner EnemySpawner { set => _enemySpawner = value; }

        private void Start()
        {
            _currentHealth = statsEnemy.MaxHealth;
            
            // Only a warning is logged. OnDeath still picks from whatever the list holds.
            if (_items.Count <= 0 || _items.Count > 3)
            {
                DebugLogger.Warning("Items cannot be 0 or exceed 3");
            }
        }

     
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                other.GetComponent<IDamageable>();
            }
        }
        
        /// <summary>
        /// Ordinary hits also trigger the react state and the floating damage number before health
        /// changes. For example, 10 health hit for 4 leaves 6 and adds 4 ultimate, while a hit for
        /// 12 leaves -2, adds none and switches to the death state.
        /// </summary>
        public void ApplyDamage(float damageAmount)
        {
            DebugLogger.Log(damageAmount);
            enemyStateMachine.ChangeStateReact();
            damageIndicator.DisplayDamage(damageAmount);

            _currentHealth -= damageAmount;
            // Increase Ultimate when enemy is hit. Only if enemy not dead (else, too much ultimate value)
            if(_currentHealth > 0)
                PlayerCombatHandler.Instance.AddUltimateValue(damageAmount);
            if (_currentHealth <= 0)
            {
                enemyStateMachine.ChangeStateDeath();
            }
        }
        
        /// <summary>
        /// Unlike ApplyDamage, element hits change only health, ultimate and the death state,
        /// without the react state or the damage number.
        /// </summary>
        public void ApplyElementDamage(float damageAmount)
        {
            _currentHealth -= damageAmount;
            
            // Increase Ultimate when enemy is hit from element attack. Only if enemy not dead (else, too much ultimate value)
            if(_currentHealth > 0)
                PlayerCombatHandler.Instance.AddUltimateValue(damageAmount);
            
            if (_currentHealth <= 0)
            {
                enemyStateMachine.ChangeStateDeath();
            }
        }
        
        public float GetCurrentHealth()
        {
            return _currentHealth;
        }
        
        /// <summary>
        /// Integer Random.Range excludes its upper bound, so index runs from 0 to Count - 1 and
        /// every listed item has equal odds.
        /// </summary>
        public void OnDeath()
        {
            int index = Random.Range(0, _items.Count); 

            var position = new Vector3(0,0,0);
            // A zero vector means "no spot yet". The loop tries up to 100 spots for one with no
            // Walls-layer collider within 2 units; with none, the item drops where the enemy stands.
            int tries = 0;
            while (Vector3.Distance(position,  new Vector3(0,0,0)) == 0)
            {
                if (tries++ == 100)
                {
                    position = transform.position;
                    position.y = 0.5f;
                    break;
                }
                position = possiblePosition();
                Collider[] hitColliders = Physics.OverlapSphere(position, 2f);
                foreach (var hitCollider in hitColliders)
                {
                
                    if (hitCollider.gameObject.layer == LayerMask.NameToLayer("Walls"))
                    {
                        position =  new Vector3(0,0,0);
                        break;
                    }
                }
            }
            
            // Each drop is tilted 30° about x and 45° about y. The spawner is told only after the
            // item exists.
            Instantiate(_items[index], position, Quaternion.Euler(30, 45, 0));
            _enemySpawner.RemoveEnemyFromList(this);
            
        }
        
        /// <summary>
        /// Picks a random point within 2 units of the enemy on x and z, at a fixed height of 0.5.
        /// For example, an enemy at (10, 3, 5) gives x in 8..12, z in 3..7 and y 0.5. Subtracting a
        /// range that is symmetric around zero spreads the same as adding it.
        /// </summary>
        private Vector3 possiblePosition()
        {
            var position = transform.position;
            position.y = 0.5f;
            position.z -= Random.Range(-2f, 2f);
            position.x -= Random.Range(-2f, 2f);
            return position;
        }
        
    }
}
