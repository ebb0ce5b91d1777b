/*
 * Root of all enemy states: a ScriptableObject with empty virtual hooks for enter, per-frame
 * update, exit and the two animation events, which EnemyStateMachine calls on its current state.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class EnemyState : ScriptableObject
    {
        public virtual void EnterState(){}
    
        public virtual void OnUpdate(){}
        public virtual void ExitState(){}
        public virtual void StartAnimationEvent(){}
        public virtual void EndAnimationEvent(){}
    }
}
