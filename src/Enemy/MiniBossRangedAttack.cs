/*
 * Fires a pooled volley from every spawn point, each projectile at that point's position and
 * rotation, then waits attackSpeed seconds before the next. _nextAttack starts at zero, so the
 * first volley comes on the first Update once the component runs. For example, attackSpeed 3
 * enabled at t = 6 fires at about 6, 9 and 12.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class MiniBossRangedAttack : MonoBehaviour
    {
        [SerializeField] private ScriptableObjectObjectPool scriptableObjectObjectPool;
        [SerializeField] private Animator headFirstPhaseAnimator;
        [SerializeField] private int attackSpeed;
        [SerializeField] private Transform[] bulletSpawnPoints;
        [SerializeField] private string projectileType;
        private float _nextAttack;
        
        private void Update()
        {
            if (_nextAttack < Time.time)
            {
                _nextAttack =  Time.time + attackSpeed;
                foreach (var point in bulletSpawnPoints)
                {
                    scriptableObjectObjectPool.SpawnFromPool(projectileType, point.position, point.rotation);
                }
            }
        }
    }
}
