/*
 * Asset listing the enemy prefabs of one pack. EnemySpawner spawns every entry, duplicates
 * included, around one shared centre.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    [CreateAssetMenu(fileName = "New EnemyPack", menuName = "Enemy Spawning/Enemy Pack")]
    public class SO_EnemyPack : ScriptableObject
    {
        [SerializeField] private string _packName;
        [SerializeField] private EnemyBase[] _pack;

        public EnemyBase[] Pack { get { return _pack; } }
    }
}
