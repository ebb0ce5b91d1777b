/*
 * Charge attack whose pushes are timed by animation. Each charge sets the Attack trigger; the
 * clip's start event pushes the Rigidbody toward the player, and its end event stops it and counts
 * the charge. OnUpdate only spaces the triggers with two timers and turns the enemy toward the
 * player between charges. The melee colliders stay enabled for the whole visit, and after
 * ConsecutiveChargesAmount counted charges the state changes to nextState.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "MultipleCharges", menuName = "ScriptableObjects/MultipleCharges")]
    public class MultipleCharges : EnemyAttackSOBase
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

        private float _chargeCurrentEnd;
        private float _chargeNextStart;
        /// <summary>
        /// Charges left; only EndAnimationEvent lowers it, so if the clip has no end event the
        /// state never finishes.
        /// </summary>
        private float _chargesTillEnd;
        
        private float _chargeDuration;
        private float _timeBetweenConsecutiveCharges;
        private float _chargeSpeed;
        private float _consecutiveChargesAmount;
        
        private BoxCollider[] _meleeColliders;

        private static readonly int Attack = Animator.StringToHash("Attack");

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

            _rb = _enemyGameObject.GetComponent<Rigidbody>();
            
            _meleeColliders = enemyGameObject.GetComponent<MeleeAttackParts>().AttackColliders();

        }

        public override void EnterState()
        {
            _chargesTillEnd = _consecutiveChargesAmount;
            
            foreach (BoxCollider meleeCollider in _meleeColliders)
            {
                meleeCollider.enabled = true;
            }
        }

        public override void OnUpdate()
        {
            if (!_isAttacking)
            {
                if (_chargesTillEnd > 0)
                {
                    if (_chargeNextStart < Time.time && !_inAttack)
                    {
                        
                        // The charge window runs _chargeDuration seconds from the trigger; the
                        // push itself waits for the clip's start event.
                        _chargeCurrentEnd = Time.time + _chargeDuration;
                        _inAttack = true;
                        _enemyAnimator.SetTrigger(Attack);
                    }
                    if (_chargeCurrentEnd < Time.time && _inAttack)
                    {
                        _inAttack = false;
                        // Example: duration 1.0 and gap 0.5 with a trigger at Time.time 4 close
                        // the window after 5.0 and allow the next trigger after 5.5.
                        _chargeNextStart = Time.time + _timeBetweenConsecutiveCharges;
                    }
            
                    // Turns only outside a charge window, easing by a fixed factor of 5 *
                    // deltaTime, so the facing is updated before the next trigger.
                    if (!_inAttack)
                    {
                        var currentRotation = _enemyTransform.rotation;
                        var newRotation = Quaternion.LookRotation(_playerTransform.position - _enemyTransform.position);
                        _enemyTransform.rotation= Quaternion.Slerp(currentRotation, newRotation, 5 * Time.deltaTime);
                    }
                }
                else
                {
                    // Reached once end events have counted every charge.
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
            
            // Clearing the trigger stops a charge set just before exit from playing in the next
            // state.
            _enemyAnimator.ResetTrigger(Attack);
        }
        
        public override void StartAnimationEvent()
        {
            // The direction is read when the event fires, so it follows where the player is when
            // the clip reaches it, not where they were when the trigger was set.
            _rb.AddForce((_playerTransform.position - _enemyTransform.position).normalized * _chargeSpeed);
        }

        public override void EndAnimationEvent()
        {
            _chargesTillEnd--;
            // Zeroing the velocity stops the push when the clip ends, apart from the OnUpdate
            // window.
            _rb.velocity = Vector3.zero;
        }
    }
}
