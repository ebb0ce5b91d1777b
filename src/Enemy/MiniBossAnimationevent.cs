/*
 * Relays start and end animation events from this object to the assigned EnemyStateMachine, which
 * may sit on another object.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class MiniBossAnimationevent : MonoBehaviour
    {
        [SerializeField] private EnemyStateMachine enemyStateMachine;

        public void StartAnimationEvent()
        {
            enemyStateMachine.StartAnimationEvent();
        }

        public void EndAnimationEvent()
        {
            enemyStateMachine.EndAnimationEvent();
        }
    }
}
