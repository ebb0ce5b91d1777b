/*
 * Melee attack state for an enemy, made as a ScriptableObject asset and run each frame by
 * EnemyStateMachine. Initialize stores the enemy, player, stats and attack colliders. OnUpdate
 * then turns the enemy toward the player, sets the Attack animator trigger when a forward ray hits
 * the Player-tagged object, and waits out a cooldown. Animation events from the attack clip switch
 * the melee colliders on and off. When the player leaves attack range, the state waits a delay and
 * then hands control to the state passed as nextState.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "BasicMeleeEnemyAttack", menuName = "ScriptableObjects/BasicMeleeEnemyAttack")]
    public class BasicMeleeEnemyAttack : EnemyAttackSOBase
    {
        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;
        private Transform _enemyTransform;
        private GameObject _enemyGameObject;
    
        private Transform _playerTransform;

        /// <summary>
        /// Cooldown in seconds between attacks, added to Time.time when an attack starts.
        /// </summary>
        private float _attackSpeed;
        private float _attackRange;
        /// <summary>
        /// Time.time after which the cooldown ends; it starts at 0, so the first check in range can
        /// attack at once if the ray hits the player.
        /// </summary>
        private float _nextAttack;


        private EnemyState _nextState;
        /// <summary>
        /// True from an attack trigger until the cooldown ends; while true, OnUpdate neither aims,
        /// attacks nor checks range.
        /// </summary>
        private bool _isAttacking;
    
        private BoxCollider[] _meleeColliders;
        private AttackEnemyMultiParts[] _attackEnemyMultiParts;

        private float _rotationSpeed;

        private static readonly int Attack = Animator.StringToHash("Attack");

        /// <summary>
        /// Set once the player is out of range; from then on OnUpdate only waits for
        /// _transitionTime before changing state.
        /// </summary>
        private bool _transition;
        private float _transitionTime;
        private float _transitionTimeDelay;

        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _enemyGameObject = enemyGameObject;
            _enemyTransform = _enemyGameObject.transform;
            _playerTransform = player.transform;

            _attackSpeed = statsEnemy.AttackSpeed;
            _attackRange = statsEnemy.AttackRange;
            _rotationSpeed = statsEnemy.RotationSpeed;
            _transitionTimeDelay = statsEnemy.TransitionTimeDelay;

            _nextState = nextState;
        
            // Needs MeleeAttackParts on the enemy root object; GetComponent returns null without
            // it and this line throws.
            _meleeColliders = enemyGameObject.GetComponent<MeleeAttackParts>().AttackColliders();
            _attackEnemyMultiParts = enemyGameObject.GetComponentsInChildren<AttackEnemyMultiParts>();
        }

        public override void EnterState()
        {
            _transition = false;
        }

        public override void OnUpdate()
        {
            if (!_transition)
            {
                // Example: _attackSpeed 1.5 and an attack at Time.time 10 give _nextAttack 11.5,
                // so _isAttacking clears on the first frame after 11.5.
                if (_nextAttack < Time.time)
                {
                    _isAttacking = false;
                }
            
                if (!_isAttacking)
                {
                    if (_attackRange > Vector3.Distance(_enemyTransform.position, _playerTransform.position))
                    {
                        // Casts from the enemy's pivot along its local forward with no length
                        // limit. Only the first collider hit counts, so anything between enemy and
                        // player keeps the enemy turning instead of attacking.
                        if (Physics.Raycast(_enemyTransform.position, _enemyTransform.TransformDirection(Vector3.forward), out RaycastHit hit))
                        {
                            if (hit.transform.CompareTag("Player"))
                            {
                                _isAttacking = true;
                                _nextAttack = Time.time + _attackSpeed;
                                _enemyAnimator.SetTrigger(Attack);
                                
                                // Returning here skips the turn step, so the enemy does not rotate
                                // on the frame it attacks.
                                return;
                            }
    
                            // The ray hit something other than the player: clear any pending
                            // trigger and turn toward the player.
                            _enemyAnimator.ResetTrigger(Attack);
    
                            var currentRotation = _enemyTransform.rotation;
                            var newRotation = Quaternion.LookRotation(_playerTransform.position - _enemyTransform.position);
                            
                            // The Slerp factor is _rotationSpeed * deltaTime, a share of the
                            // remaining angle taken each frame. With speed 5 at 60 fps that is
                            // about 0.083, so the turn slows as it nears the target.
                            _enemyTransform.rotation= Quaternion.Slerp(currentRotation, newRotation, _rotationSpeed * Time.deltaTime);
                        }
                        else
                        {
                            _enemyAnimator.ResetTrigger(Attack);
                            var currentRotation = _enemyTransform.rotation;
                            var newRotation = Quaternion.LookRotation(_playerTransform.position - _enemyTransform.position);
                            _enemyTransform.rotation= Quaternion.Slerp(currentRotation, newRotation, _rotationSpeed * Time.deltaTime);
                        }
                    }
                    else
                    {
                        // Starts the delayed hand-off. This branch is only reached when not
                        // attacking, so a running cooldown delays it.
                        _transition = true;
                        _transitionTime = Time.time + _transitionTimeDelay;
                        _enemyAnimator.ResetTrigger(Attack);
                    }
                    
                }
            }
            else
            {
                // Example: a delay of 0.5 set at Time.time 20 changes state on the first frame
                // after 20.5.
                if (_transitionTime < Time.time)
                {
                    _enemyStateMachine.ChangeState(_nextState);
                }
            }

        }


        public override void ExitState()
        {
            // Clearing _isAttacking lets the next visit attack without waiting for the old
            // cooldown.
            _isAttacking = false;
            _transition = false;
    

            _enemyAnimator.ResetTrigger(Attack);
        }
    
        public override void StartAnimationEvent()
        {
            // Reached through EnemyStateMachine.StartAnimationEvent; the melee colliders are
            // enabled only between the clip's start and end events.
            foreach (BoxCollider attack in _meleeColliders)
            {
                attack.enabled = true;
            }
        }

        public override void EndAnimationEvent()
        {
            foreach (BoxCollider attack in _meleeColliders)
            {
                attack.enabled = false;
            }

            // Calls AlreadyAttacked(false) after each swing on every AttackEnemyMultiParts found
            // among the enemy's children at Initialize.
            foreach (AttackEnemyMultiParts attack in _attackEnemyMultiParts)
            {
                attack.AlreadyAttacked(false);
            }
        }
    }
}
