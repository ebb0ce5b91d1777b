/*
 * Exposes the serialized spawn point transforms. Callers get the array itself, not a copy.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class RangedAttacksSpawnPoints : MonoBehaviour
    {
        [SerializeField] private Transform[] spawnPoints;

        public Transform[] SpawnPoints()
        {
            return spawnPoints;
        }
    }
}
