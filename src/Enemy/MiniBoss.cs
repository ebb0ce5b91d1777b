/*
 * Runs a multi-part boss with one health pool and health bar for hands, head and body, a delayed
 * start, a one-time switch to a second phase, and item drops on death. Start sets health from
 * StatsEnemy and fires the Spawn trigger on all four animators. Two seconds later, Update sets the
 * hands and first-phase head moving and enables the ranged head and the head's NavMeshAgent. Hits
 * arrive here directly or through MiniBossParts. Crossing the transition health retires the hands
 * and sets the body moving. Reaching zero deactivates the boss and sends the body and head to
 * their death states.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace VALLATRO.Enemy
{
    public class MiniBoss : MonoBehaviour, IDamageable, IDeath
    {
        [SerializeField] private StatsEnemy statsEnemy;
        private float _currentHealth;
        private float _maxHealth;
        [SerializeField] private List<GameObject> _items;
        [SerializeField] private EnemyStateMachine leftHand;

        [SerializeField] private Animator leftHandAnimator;

        [SerializeField] private EnemyStateMachine rightHand;
        [SerializeField] private Animator rightHandAnimator;

        [SerializeField] private EnemyStateMachine headFirstPhase;
        [SerializeField] private Animator headFirstPhaseAnimator;

        [SerializeField] private MiniBossRangedAttack headSecondPhase;

        [SerializeField] private EnemyStateMachine body;
        [SerializeField] private Animator bodyAnimator;

        [SerializeField] private Image healthBar;
        [SerializeField] private NavMeshAgent headNavMesh;

        private float _transitionHealth;
        private float _attackDamage;
        private float _startTime;
        private bool _started;
        private bool _inSecondPhase;

        public bool InSecondPhase => _inSecondPhase;

        /// <summary>
        /// Hashed once, so SetTrigger avoids a string lookup on each call.
        /// </summary>
        private static readonly int Spawn = Animator.StringToHash("Spawn");

        private void Start()
        {
            _currentHealth = statsEnemy.MaxHealth;
            _maxHealth = statsEnemy.MaxHealth;
            healthBar.fillAmount = _currentHealth / _maxHealth;
            _transitionHealth = statsEnemy.PhaseTransitionHealth;
            
            if (_items.Count <= 0 || _items.Count > 3)
            {
                DebugLogger.Warning("Items cannot be 0 or exceed 3");
            }

            // Sets a two-second delay after the Spawn triggers. For example, Start at t = 4 lets
            // the fight begin on the first frame after t = 6.
            _startTime = Time.time + 2f;

            leftHandAnimator.SetTrigger(Spawn);
            rightHandAnimator.SetTrigger(Spawn);
            bodyAnimator.SetTrigger(Spawn);
            headFirstPhaseAnimator.SetTrigger(Spawn);
        }

        private void Update()
        {
            // _started makes this block run only once, however long the boss stays alive.
            if (_startTime < Time.time && !_started)
            {
                _started = true;
                headSecondPhase.enabled = true;
             
                leftHand.ChangeStateMove();
                rightHand.ChangeStateMove();
                headFirstPhase.ChangeStateMove();
                headNavMesh.enabled = true;
            }
            
        }


        /// <summary>
        /// Example: with max 100 and transition 50, a hit of 30 at 60 health leaves 30, which is at
        /// or below 50, so the phase switches and the bar shows 0.3. Death is checked first, so a
        /// hit that takes health from above the threshold straight to zero or below skips the
        /// transition.
        /// </summary>
        public void ApplyDamage(float damageAmount)
        {
            _currentHealth -= damageAmount;
            DebugLogger.Log(_currentHealth);

            if (_currentHealth <= 0)
            {
                DebugLogger.Log("Mini Boss Death");
                gameObject.SetActive(false);
                body.ChangeStateDeath();
                headFirstPhase.ChangeStateDeath();
            }
            else if (!_inSecondPhase && _currentHealth <= _transitionHealth)
            {
                DebugLogger.Log("Mini Boss Transition");
                PhaseTransition();
            }
            healthBar.fillAmount = _currentHealth / _maxHealth;
        }
        
        /// <summary>
        /// Follows the same steps with the same outcome as ApplyDamage. Element hits get no special
        /// handling here.
        /// </summary>
        public void ApplyElementDamage(float damageAmount)
        {
            _currentHealth -= damageAmount;
            DebugLogger.Log(_currentHealth);

            if (_currentHealth <= 0)
            {
                DebugLogger.Log("Mini Boss Death");
                gameObject.SetActive(false);
                body.ChangeStateDeath();
                headFirstPhase.ChangeStateDeath();
            }
            else if (!_inSecondPhase && _currentHealth <= _transitionHealth)
            {
                DebugLogger.Log("Mini Boss Transition");
                PhaseTransition();
            }
            healthBar.fillAmount = _currentHealth / _maxHealth;
        }

        public float GetCurrentHealth()
        {
            return _currentHealth;
        }
        public void OnDeath()
        {
            // Integer Random.Range excludes its upper bound, so the count runs from 1 to
            // _items.Count. Items are taken in list order, so with three items a count of 2 drops
            // only _items[0] and _items[1].
            int dropCount = Random.Range(1, _items.Count + 1);
            for (int i = 0; i < dropCount; i++)
            {
                var position = new Vector3(0,0,0);
                // A zero vector means "no spot yet". The loop tries up to 100 spots for one with no
                // Walls-layer collider within 2 units; with none, the item drops where the boss stands.
                int tries = 0;
                while (Vector3.Distance(position,   new Vector3(0,0,0)) == 0)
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
                // Drops stand upright with identity rotation, and each item gets its own spot
                // search.
                Instantiate(_items[i], position, Quaternion.identity);
            }
        }
        
        /// <summary>
        /// Uses the same spread as the regular enemy: up to 2 units on x and z from the boss, at
        /// height 0.5.
        /// </summary>
        private Vector3 possiblePosition()
        {
            var position = transform.position;
            position.y = 0.5f;
            position.z -= Random.Range(-2f, 2f);
            position.x -= Random.Range(-2f, 2f);
            return position;
        }

        /// <summary>
        /// The flag is set first so the transition cannot run twice. The hands go to their death
        /// state while the boss keeps its remaining health and fights on.
        /// </summary>
        private void PhaseTransition()
        {
            _inSecondPhase = true;
            leftHand.ChangeStateDeath();
            rightHand.ChangeStateDeath();
            
            body.ChangeStateMove();
            
        }
        
    }
}
