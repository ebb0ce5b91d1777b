/*
 * Room data asset with a name, room type, biome and enemy packs. Room opens its exits when the
 * type is Start, hands EnemyPacks out to its spawners and uses the name in log messages. Being a
 * shared asset, changes through the setters reach every room that references it.
 */
using VALLATRO.Enemy;
using UnityEngine;
namespace VALLATRO.Dungeon
{
    [CreateAssetMenu(fileName = "New RoomMetadata", menuName = "Dungeon Generation/Room Metadata")]
    public class SO_RoomMetadata : ScriptableObject
    {
        [SerializeField]
        private string _roomName;
        [SerializeField]
        private RoomType _roomType;
        [SerializeField]
        private RoomBiome _roomBiome;
        [SerializeField]
        private SO_EnemyPack[] _enemiesToSpawn;

        public string RoomName
        {
            get { return _roomName; }
            set { _roomName = value; }
        }

        public RoomType RoomType
        {
            get { return _roomType; }
            set { _roomType = value; }
        }

        public RoomBiome RoomBiome
        {
            get { return _roomBiome; }
            set { _roomBiome = value; }
        }

        public SO_EnemyPack[] EnemyPacks
        {
            get { return _enemiesToSpawn; }
            set { _enemiesToSpawn = value; }
        }
    }
}
