/*
 * Ranged burst attack for ordinary enemies. Each frame the enemy snaps to face the player. Every
 * TimeBetweenBurstShoots seconds it sets the Attack trigger and spawns one pooled projectile at
 * each bullet spawn point, using that point's own position and rotation. After BurstSize volleys
 * it changes to the state passed as nextState.
 */
using VALLATRO.Enemy;
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "RangedAttackState", menuName = "ScriptableObjects/RangedAttackState")]
    public class RangedAttackState : EnemyAttackSOBase
    {
        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;
        private Transform _enemyTransform;
        private GameObject _enemyGameObject;
    
        private Transform _playerTransform;

        [SerializeField] private ScriptableObjectObjectPool scriptableObjectObjectPool;

        private float _nextAttack;
    
        private EnemyState _nextState;
    
        private int _burstSize;
        private int _burstsFired;
    
        private float _timeBetweenBurstShoots;
    
        /// <summary>
        /// Time.time of the next volley; kept across visits, so a new visit fires at once if the
        /// interval has passed.
        /// </summary>
        private float _nextBurstFireTime;
    
        private string _projectileType;
    
        private static readonly int Attack = Animator.StringToHash("Attack");

        private Transform[] _bulletSpawnPoints;

        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _enemyGameObject = enemyGameObject;
            _enemyTransform = _enemyGameObject.transform;
            _playerTransform = player.transform;

            _nextState = nextState;

            _burstSize = statsEnemy.BurstSize;
            _timeBetweenBurstShoots = statsEnemy.TimeBetweenBurstShoots;
            _projectileType = statsEnemy.ProjectileType;
        
            // Needs RangedAttacksSpawnPoints on the enemy root object; the returned array is read
            // on every volley.
            _bulletSpawnPoints = enemyGameObject.GetComponent<RangedAttacksSpawnPoints>().SpawnPoints();
        }

        public override void EnterState()
        {
            _burstsFired = 0;
        }

        public override void OnUpdate()
        {
            // LookAt turns the enemy fully toward the player every frame, with no smoothing;
            // unlike the mini-boss state, the spawn points are not aimed one by one.
            _enemyTransform.LookAt(_playerTransform);
            if (_burstSize > _burstsFired)
            {
                if (_nextBurstFireTime < Time.time)
                {
                    _nextBurstFireTime = Time.time + _timeBetweenBurstShoots;
                    _enemyAnimator.SetTrigger(Attack);
                    foreach (Transform point in _bulletSpawnPoints)
                    {
    
                        // With an unknown _projectileType tag the pool skips the spawn without an
                        // error.
                        scriptableObjectObjectPool.SpawnFromPool(_projectileType, point.position, point.rotation);
                    }
    
                    _burstsFired += 1;
                }
            }
            else
            {
                // Example: BurstSize 2 with 1 s between volleys fires at t and t+1, then switches
                // on the next frame.
                _enemyStateMachine.ChangeState(_nextState);
            }
        
        }
    
    
        public override void ExitState()
        {
            // Clears any Attack trigger still set, so it does not fire in the next state.
            _enemyAnimator.ResetTrigger(Attack);

        }
        public override void StartAnimationEvent(){}

        public override void EndAnimationEvent()
        {
        }
    
    }
}
