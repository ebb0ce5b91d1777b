/*
 * A spawn delay state: entering records a deadline waitTime seconds ahead, and OnUpdate moves to
 * the next state once the current time passes it.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemySpawnWaitTime", menuName = "ScriptableObjects/EnemySpawnWaitTime")]
    public class EnemySpawnWaitTime : EnemySpawnSOBase
    {
        [SerializeField] private float waitTime;

        private EnemyStateMachine _enemyStateMachine;
        private EnemyState _nextState;
        private float _waitUntil;

        public override void Initialize(EnemyStateMachine enemyStateMachine, EnemyState nextState)
        {
            _enemyStateMachine = enemyStateMachine;
            _nextState = nextState;
        }

        public override void EnterState()
        {
            _waitUntil = waitTime + Time.time;
        }

        public override void OnUpdate()
        {
            // Strict comparison: with a wait time of 0, an update in the same frame as EnterState
            // sees equal times and waits for a later frame.
            if (_waitUntil < Time.time)
            {
                _enemyStateMachine.ChangeState(_nextState);
            }
        }

        public override void ExitState()
        {
        }

        public override void StartAnimationEvent()
        {
        }

        public override void EndAnimationEvent()
        {
        }
    }
}
