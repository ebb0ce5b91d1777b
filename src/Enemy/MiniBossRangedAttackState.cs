/*
 * Ranged burst attack that the mini-boss uses only in its second phase. While MiniBossParts
 * reports that phase, OnUpdate fires one volley per interval: it sets the Attack trigger, aims
 * every bullet spawn point at the player and takes a projectile from the shared pool at each
 * point. After BurstSize volleys, or at once when the boss is not in its second phase, it changes
 * to the state given as nextState.
 */
using VALLATRO.Enemy;
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "MiniBossRangedAttackState", menuName = "ScriptableObjects/MiniBossRangedAttackState")]
    public class MiniBossRangedAttackState : EnemyAttackSOBase
    {
        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;
        private Transform _playerTransform;

        /// <summary>
        /// Pool asset set in the inspector; the copy made by Instantiate in Awake keeps the same
        /// reference, so all enemies share one pool.
        /// </summary>
        [SerializeField] private ScriptableObjectObjectPool scriptableObjectObjectPool;

        private float _nextAttack;
    
        private EnemyState _nextState;

        private int _burstSize;
        private int _burstsFired;
    
        private float _timeBetweenBurstShoots;

        /// <summary>
        /// Time.time of the next allowed volley; not reset in EnterState, so the first volley of a
        /// visit fires at once if the last interval has passed.
        /// </summary>
        private float _nextBurstFireTime;

        private string _projectileType;

        private static readonly int Attack = Animator.StringToHash("Attack");

        private Transform[] _bulletSpawnPoints;

        private MiniBossParts _miniBoss;
        
        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _playerTransform = player.transform;

            _nextState = nextState;

            _burstSize = statsEnemy.BurstSize;
            _timeBetweenBurstShoots = statsEnemy.TimeBetweenBurstShoots;
            _projectileType = statsEnemy.ProjectileType;
        
            _bulletSpawnPoints = enemyGameObject.GetComponent<RangedAttacksSpawnPoints>().SpawnPoints();
            _miniBoss = enemyGameObject.GetComponent<MiniBossParts>();
        }

        public override void EnterState()
        {
            _burstsFired = 0;
        }

        public override void OnUpdate()
        {
            // Checked before firing, so outside the second phase no volley fires and the state
            // leaves on its first frame.
            if (!_miniBoss.InSecondPhase())
            {
                _enemyStateMachine.ChangeState(_nextState);
                return;
            }
            
            if (_burstSize > _burstsFired)
            {
                if (_nextBurstFireTime < Time.time)
                {
                    _nextBurstFireTime = Time.time + _timeBetweenBurstShoots;
                    _enemyAnimator.SetTrigger(Attack);
                    foreach (Transform point in _bulletSpawnPoints)
                    { 
                        // Turns each spawn point itself toward the player, so the rotation passed
                        // to the pool aims the projectile.
                        point.LookAt(_playerTransform);
                        // _projectileType must match a pool tag; with an unknown tag the pool
                        // skips the spawn.
                        scriptableObjectObjectPool.SpawnFromPool(_projectileType, point.position, point.rotation);
                    }
    
                    _burstsFired += 1;
                }
            }
            else
            {
                // Example: BurstSize 3 with 0.5 s between volleys fires at t, t+0.5 and t+1.0, and
                // this switch runs on the frame after the third volley.
                _enemyStateMachine.ChangeState(_nextState);
            }
        
        }
    
    
        public override void ExitState()
        {
            _enemyAnimator.ResetTrigger(Attack);

        }
        public override void StartAnimationEvent(){}

        public override void EndAnimationEvent()
        {
        }
    }
}
