/*
 * Base behaviour for a dungeon room. It holds the room's metadata, shape, enemy spawners and
 * doors, and answers door queries by direction, connection state or at random. On Start it resumes
 * game time, falls back to spawners found in its children when none were assigned, and unlocks
 * exit doors in Start rooms. SpawnEnemies hands each enemy pack in the metadata to a spawner.
 */
using VALLATRO.Dialogue;
using VALLATRO.Dungeon;
using VALLATRO.Enemy;
using VALLATRO.TimeSystem;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Dungeon
{
    public class Room : MonoBehaviour
    {
        [SerializeField]
        protected SO_RoomMetadata _roomMetadata;
        [SerializeField]
        protected RoomShape _roomShape;
        [SerializeField]
        protected EnemySpawner[] _spawners;

        /// <summary>
        /// Filled in the Inspector or through the Doors setter; every door query below walks this
        /// list in order.
        /// </summary>
        [SerializeField]
        protected List<Door> _doors = new List<Door>();

        protected void Start()
        {
            TimeManager.Instance.StartTime();

            if (_spawners.Length == 0)
            {
                _spawners = GetComponentsInChildren<EnemySpawner>();
            }

            if (_roomMetadata.RoomType == RoomType.Start)
            {
                OpenExitDoors();
            }
        }

        public SO_RoomMetadata RoomMetadata
        {
            get { return _roomMetadata; }
            set { _roomMetadata = value; }
        }

        public RoomShape RoomShape
        {
            get { return _roomShape; }
            set { _roomShape = value; }
        }

        public List<Door> Doors
        {
            get { return _doors; }
            set { _doors = value; }
        }

        public void OpenExitDoors()
        {
            foreach (Door door in _doors)
            {
                if (door.DoorType == DoorType.Exit)
                {
                    door.IsDoorUnlocked = true;
                }
            }
        }

        /// <summary>
        /// Returns one direction per door in list order, duplicates included.
        /// </summary>
        public List<Vector2Int> GetAllDoorDirections()
        {
            var directions = new List<Vector2Int>();
            foreach (var door in _doors)
            {
                directions.Add(door.Direction);
            }
            return directions;
        }

        public List<Door> GetUnconnectedDoors()
        {
            var unconnectedDoors = new List<Door>();
            foreach (var door in _doors)
            {
                if (door.ConnectedDoor == null)
                {
                    unconnectedDoors.Add(door);
                }
            }
            return unconnectedDoors;
        }

        public bool HasUnconnectedDoors()
        {
            return GetUnconnectedDoors().Count > 0;
        }

        /// <summary>
        /// Returns the first door whose direction matches; a missing direction surfaces as an
        /// exception rather than null.
        /// </summary>
        public Door GetDoorForDirection(Vector2Int direction)
        {
            foreach (var door in _doors)
            {
                if (door.Direction == direction)
                {
                    return door;
                }
            }
            throw new InvalidOperationException("Failed to get door for direction");
        }

        public Door GetRandomDoor()
        {
            // Random.Range with int bounds excludes the upper bound, so any index from 0 to
            // Count-1 can come out; an empty list throws.
            return _doors[UnityEngine.Random.Range(0, _doors.Count)];
        }

        public void SpawnEnemies()
        {
            if (_spawners != null)
            {
                if (_roomMetadata?.EnemyPacks != null)
                {
                    Debug.Log("EnemyPacks:" + _roomMetadata.EnemyPacks.Length);
                    Debug.Log("Spawners:" + _spawners.Length);
                    if (_spawners.Length > 0)
                    {
                        // Packs go round-robin over the spawners: with five packs and two
                        // spawners, spawners 0, 1, 0, 1, 0 receive them, so one spawner can run
                        // several packs.
                        for (int i = 0; i < _roomMetadata.EnemyPacks.Length; i++)
                        {
                            _spawners[i % _spawners.Length].StartEnemySpawning(_roomMetadata.EnemyPacks[i]);
                        }
                    }

                    else
                    {
                        DebugLogger.Log("No Spawners found for " + _roomMetadata.RoomName);
                    }
                }
            }
        }
    }

}
