/*
 * Charge attack for the mini-boss. On entry it enables the melee colliders and the NavMeshAgent.
 * It then repeatedly snaps to face the player, pushes its Rigidbody toward them, stops it, turns
 * smoothly toward the player during a pause, and charges again. After ConsecutiveChargesAmount
 * charges it changes to the state given as nextState, and ExitState disables the colliders and the
 * agent. Charge timing comes from Time.time checks in OnUpdate; the animation end event only
 * clears the attack flags.
 */
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "MiniBossMultipleCharges", menuName = "ScriptableObjects/MiniBossMultipleCharges")]
    public class MiniBossMultipleCharges : EnemyAttackSOBase
    {
        private EnemyStateMachine _enemyStateMachine;
        private Animator _enemyAnimator;
        private Transform _enemyTransform;
        private GameObject _enemyGameObject;
    
        private Transform _playerTransform;

        private EnemyState _nextState;
        private bool _isAttacking;

        private bool _inAttack;

        private Rigidbody _rb;
        private NavMeshAgent _navMeshAgent;

        /// <summary>
        /// Time.time at which the current charge is stopped.
        /// </summary>
        private float _chargeCurrentEnd;
        /// <summary>
        /// Time.time after which the next charge may begin; it is not reset on entry, so a pause
        /// left over from an earlier visit still applies.
        /// </summary>
        private float _chargeNextStart;
        /// <summary>
        /// Charges left in this visit, reset from _consecutiveChargesAmount on entry and lowered by
        /// one each time a charge stops.
        /// </summary>
        private float _chargesTillEnd;
        
        private float _chargeDuration;
        private float _timeBetweenConsecutiveCharges;
        private float _chargeSpeed;
        private float _consecutiveChargesAmount;

        private static readonly int Attack = Animator.StringToHash("Attack");
        
        private BoxCollider[] _meleeColliders;

        public override void Initialize(GameObject enemyGameObject, EnemyStateMachine enemyStateMachine, Animator animator, GameObject player, StatsEnemy statsEnemy, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _enemyAnimator = animator;
            _enemyGameObject = enemyGameObject;
            _enemyTransform = _enemyGameObject.transform;
            _playerTransform = player.transform;

            _nextState = nextState;

            _chargeSpeed = statsEnemy.ChargeSpeed;
            _chargeDuration = statsEnemy.ChargeDuration;
            _timeBetweenConsecutiveCharges = statsEnemy.TimeBetweenConsecutiveCharges;
            _consecutiveChargesAmount = statsEnemy.ConsecutiveChargesAmount;

            _navMeshAgent = _enemyGameObject.GetComponent<NavMeshAgent>();
            _rb = _enemyGameObject.GetComponent<Rigidbody>();
            
            _meleeColliders = enemyGameObject.GetComponent<MeleeAttackParts>().AttackColliders();

        }

        public override void EnterState()
        {
            // With an amount of 0 or less, the first OnUpdate leaves for the next state without
            // charging.
            _chargesTillEnd = _consecutiveChargesAmount;
            
            foreach (BoxCollider meleeCollider in _meleeColliders)
            {
                meleeCollider.enabled = true;
            }
            
            _navMeshAgent.enabled = true;
        }

        public override void OnUpdate()
        {
            if (!_isAttacking)
            {
                if (_chargesTillEnd > 0)
                {
                    // Start of a charge: face the player instantly, then apply a single AddForce
                    // of _chargeSpeed along the unit vector toward the player.
                    if (_chargeNextStart < Time.time && !_inAttack)
                    {
                        _inAttack = true;
                        _enemyTransform.LookAt(_playerTransform);
                        _rb.AddForce((_playerTransform.position - _enemyTransform.position).normalized * _chargeSpeed);
                        // Here the charge length comes from _timeBetweenConsecutiveCharges, and
                        // the pause after it from _chargeDuration below. Example: values 0.8 and
                        // 1.2 with a charge at Time.time 5 stop it after 5.8 and allow the next
                        // charge after 7.0.
                        _chargeCurrentEnd = Time.time + _timeBetweenConsecutiveCharges;
                    }
                    if (_chargeCurrentEnd < Time.time && _inAttack)
                    {
                        _inAttack = false;
                        // Zeroing the velocity ends the push at once instead of letting the body
                        // keep moving.
                        _rb.velocity = Vector3.zero;
                        _chargesTillEnd--;
                        _chargeNextStart = Time.time + _chargeDuration;
                    }
            
                    // Only between a stopped charge and the next start; eases rotation toward the
                    // player by a fixed factor of 5 * deltaTime.
                    if (_chargeCurrentEnd < Time.time && _chargeNextStart > Time.time)
                    {
                        var currentRotation = _enemyTransform.rotation;
                        var newRotation = Quaternion.LookRotation(_playerTransform.position - _enemyTransform.position);
                        _enemyTransform.rotation= Quaternion.Slerp(currentRotation, newRotation, 5 * Time.deltaTime);
                    }
                    
                }
                else
                {
                    // Reached on the frame after the last charge stops, because the count is
                    // checked before the charge steps.
                    _enemyStateMachine.ChangeState(_nextState);
                }
            }
        }


        public override void ExitState()
        {
            foreach (BoxCollider meleeCollider in _meleeColliders)
            {
                meleeCollider.enabled = false;
            }
            
            // Switched off on exit, so the agent is enabled only while this state runs.
            _navMeshAgent.enabled = false;
        }
        
        public override void StartAnimationEvent()
        {
        }

        public override void EndAnimationEvent()
        {
            // Clears _inAttack, which the start and stop steps in OnUpdate test, and _isAttacking,
            // which gates the whole update.
            _inAttack = false;
            _isAttacking = false;
        }
    }
}
