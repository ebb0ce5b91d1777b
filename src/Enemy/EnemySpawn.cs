/*
 * A spawn state that does nothing: it takes no settings and ignores its Initialize arguments. It
 * never calls ChangeState, so it does not move on to another state by itself.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "EnemySpawn", menuName = "ScriptableObjects/EnemySpawn")]
    public class EnemySpawn : EnemySpawnSOBase
    {
        public override void Initialize(EnemyStateMachine enemyStateMachine, EnemyState nextState)
        {
        }

        public override void EnterState()
        {
        }

        public override void OnUpdate()
        {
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
