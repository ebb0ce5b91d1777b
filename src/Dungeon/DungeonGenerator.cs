/*
 * Builds a dungeon as a grid of rooms. Start seeds Unity's random generator, creates a
 * DungeonLevel with its grid and nodes, and places the start room at the world origin and the end
 * room in the far corner cell. In each frame while auto generation is on, GenerateDungeon traces
 * one biased A* path per door of the start room and spawns room prefabs along it whose doors match
 * the turns of the path. Where a path crosses an existing room, the two door layouts are merged
 * into one prefab. Once enough paths exist, the next frame builds nav meshes, hides rooms away
 * from the start, marks the level complete and raises OnDungeonGenerationCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace VALLATRO.Dungeon
{
    public class DungeonGenerator : MonoBehaviour
    {
        [Header("Dungeon Settings")]
        [SerializeField] int _dungeonWidth = 10;
        [SerializeField] int _dungeonHeight = 10;
        [SerializeField] int _roomSize = 30;
        [SerializeField] int _roomPadding = 30;
        [SerializeField] bool _autoGenerate = true;

        [Header("Path Generation Settings")]
        [SerializeField] int _numberOfPaths = 10;
        [Range(0f, 1f)]
        [SerializeField] float _AStarBiasFactor = 1f;

        [Header("Dungeon Seed Settings")]
        [SerializeField] bool _randomizeSeed = true;
        [SerializeField] string _stringSeed;
        [SerializeField] int _seed;

        [Header("Dungeon Room Prefabs")]
        [SerializeField] private Room _startRoomPrefab;
        [SerializeField] private Room _endRoomPrefab;
        [SerializeField] private List<Room> _corridors = new List<Room>();
        [SerializeField] private List<Room> _curves = new List<Room>();
        [SerializeField] private List<Room> _tJunctions = new List<Room>();
        [SerializeField] private List<Room> _junctions = new List<Room>();

        private BiasedAStarAlgorithm _biasedAStar;
        private DungeonLevel _dungeonLevel;

        private Vector3 _startRoomPosition;
        private Vector3 _endRoomPosition;
        List<Vector2Int> _subGridCoordinates;

        public static event Action OnDungeonGenerationCompleted;

        public DungeonLevel DungeonLevel => _dungeonLevel;

        private void Start()
        {
            // The seed is set before any room is chosen, so the same seed and the same prefabs
            // give the same Random.Range picks.
            InitiateDungeonSeed();
            StartGeneration();

            // The A* object is built after StartGeneration because it takes the new level.
            _biasedAStar = new BiasedAStarAlgorithm(_AStarBiasFactor, _dungeonLevel);
        }

        private void Update()
        {
            // Once completion is flagged, Update does nothing more. Until then, each frame either
            // adds paths or, after GenerateDungeon has cleared its flag, finishes the level
            // exactly once.
            if(_dungeonLevel.GenerationCompleted)
            {
                return;
            }
            else
            {
                if (_autoGenerate)
                {
                    if(_dungeonLevel.GenerateDungeon)
                    {
                        GenerateDungeon();
                    }
                    else
                    {
                        // The finishing branch runs on the frame after GenerateDungeon sets
                        // GenerateDungeon to false.
                        NavMeshManager.Instance.BuildNavMeshes();
                        DisableUnecessaryRooms(_startRoomPosition);
                        _dungeonLevel.GenerationCompleted = true;
                        OnDungeonGenerationCompleted?.Invoke();
                    }
                }
            }
        }

        private void InitiateDungeonSeed()
        {
            if (_randomizeSeed)
            {
                // The seed is drawn from Unity's random generator before that generator is
                // re-seeded with it.
                _seed = Random.Range(0, int.MaxValue);

            }
            else
            {
                // A numeric seed string is used as it is, for example "42" gives seed 42. Any
                // other string uses its hash code.
                if (int.TryParse(_stringSeed, out int seed))
                {
                    _seed = seed;
                }
                else
                {
                    _seed = _stringSeed.GetHashCode();
                }
            }
            DebugLogger.Log($"Generating Dungeon for Seed: {_seed}.");
            Random.InitState(_seed);
        }

        /// <summary>
        /// Start Dungeon Generation
        /// </summary>
        private void StartGeneration()
        {
            DebugLogger.Log("Start Dungeon Generation");
            // The level lives on its own child object, so ResetGeneration can destroy the whole
            // dungeon by destroying that one object.
            _dungeonLevel = new GameObject("Dungeon Level", typeof(DungeonLevel)).GetComponent<DungeonLevel>();
            _dungeonLevel.transform.parent = transform;
            // Create New Dungeon Grid
            GenerateGrid(_dungeonLevel, _dungeonWidth, _dungeonHeight);

            //Initiate Grid nodes
            CreateEmptyGridNodes();

            SetStartRoom(Vector3.zero);
            // The end room goes in the top-right cell (width-1, height-1); for example, (9,9) on a
            // 10×10 grid.
            SetEndRoom(_dungeonLevel.DungeonGrid.GetWorldPosition3D(_dungeonWidth - 1, _dungeonHeight - 1));
        }

        private void GenerateGrid(DungeonLevel dungeonLevel, int gridWidth, int gridHeight)
        {
            dungeonLevel.DungeonGrid = new CustomGrid<GridNode>(gridWidth, gridHeight, _roomSize, _roomPadding, transform.position);
            // The integer centre of a 10×10 grid is (5,5). That cell and its neighbours form the
            // sub-grid that GetRoomBiomeForPosition turns into Graveyard rooms.
            Vector2Int centralGridCell = new Vector2Int(gridWidth / 2, gridHeight / 2);
            _subGridCoordinates = dungeonLevel.DungeonGrid.GetAdjacentCellsAsCoords(centralGridCell);
            _subGridCoordinates.Add(centralGridCell);
        }

        private void CreateEmptyGridNodes()
        {
            for (int x = 0; x < _dungeonLevel.DungeonGrid.Width; x++)
            {
                for (int y = 0; y < _dungeonLevel.DungeonGrid.Height; y++)
                {
                    // Only empty cells get a node, and each new node is also added to the level's
                    // GridNodes list.
                    if (_dungeonLevel.DungeonGrid[x, y] == null)
                    {
                        GridNode node = new GridNode(new Vector2Int(x, y), null, 0, 0);
                        _dungeonLevel.DungeonGrid[x, y] = node;
                        _dungeonLevel.GridNodes.Add(node);
                    }
                }
            }
        }

        private void SetStartRoom(Vector3 position)
        {
            Room room = SpawnRoom(_startRoomPrefab, position);
            // The start node is found from the world position of the room, so the room and its
            // node share a cell.
            _dungeonLevel.Start = _dungeonLevel.DungeonGrid[_dungeonLevel.DungeonGrid.GetGridCoordinatesFromWorldPosition3D(position)];
            _dungeonLevel.Start.Room = room;
            _startRoomPosition = position;
        }

        private void SetEndRoom(Vector3 position)
        {
            Room room = SpawnRoom(_endRoomPrefab, position);
            _dungeonLevel.End = _dungeonLevel.DungeonGrid[_dungeonLevel.DungeonGrid.GetGridCoordinatesFromWorldPosition3D(position)];
            _dungeonLevel.End.Room = room;
            _endRoomPosition = position;
        }

        /// <summary>
        /// Keeps active only the rooms in the cell at the given position and in the cells from
        /// GetAdjacentCellsSimplified. The room held by every other room node is deactivated.
        /// </summary>
        public void DisableUnecessaryRooms(Vector3 playerPosition)
        {
            var targetGridCoords = _dungeonLevel.DungeonGrid.GetGridCoordinatesFromWorldPosition3D(playerPosition);
            GridNode targetRoomNode = _dungeonLevel.DungeonGrid[targetGridCoords];

            List<GridNode> adjacentNodes = _dungeonLevel.DungeonGrid.GetAdjacentCellsSimplified(targetGridCoords);
            adjacentNodes.Add(targetRoomNode);

            foreach (var node in _dungeonLevel.RoomNodes)
            {
                if (adjacentNodes.Contains(node))
                {
                    node.Room.gameObject.SetActive(true);
                }
                else
                {
                    node.Room.gameObject.SetActive(false);
                }
            }
        }

        public void GenerateDungeon()
        {
            // Calls after generation has stopped return at once, so calling from outside Update is
            // harmless.
            if(!_dungeonLevel.GenerateDungeon || _dungeonLevel.GenerationCompleted)
            {
                return;
            }

            // Each call adds one path per start-room door, so the count can overshoot the target.
            // With 3 doors and a target of 10, four calls give 12 paths, and the fifth call stops
            // generation.
            if (_dungeonLevel.Paths.Count < _numberOfPaths)
            {
                Room startRoom = _dungeonLevel.Start.Room;

                foreach (Door door in startRoom.Doors)
                {
                    // Exit doors lead toward the end room. Other doors trace a path back to the
                    // start room's own cell.
                    bool isAscendingPath = door.DoorType == DoorType.Exit;
                    Path<GridNode> path = GeneratePath(startRoom.transform.position, isAscendingPath ? _endRoomPosition : _startRoomPosition, door.Direction, isAscendingPath);
                    GenerateRoomsFromPath(path, isAscendingPath);
                }
            }
            else
            {
                DebugLogger.Log("All Paths generated!");
                _dungeonLevel.GenerateDungeon = false;
                return;
            }
        }

        private List<GridNode> GetEligibleGridNodes(Func<GridNode, bool> condition)
        {
            return _dungeonLevel.RoomNodes.Where(condition).ToList();
        }


        private Path<GridNode> GeneratePath(Vector3 startPosition, Vector3 goalPosition, Vector2Int doorDirection, bool ascending)
        {
            var start = _dungeonLevel.DungeonGrid.GetGridCoordinatesFromWorldPosition3D(startPosition);
            var goal = _dungeonLevel.DungeonGrid.GetGridCoordinatesFromWorldPosition3D(goalPosition);
            return _biasedAStar.FindBiasedAStarPath(start, goal, doorDirection, ascending);
        }

        private void GenerateRoomsFromPath(Path<GridNode> path, bool ascending)
        {
            _dungeonLevel.Paths.Add(path);

            // Index 0 is the start cell, whose room already exists. Each step spawns the current
            // room and links its door to the previous room.
            for (int i = 1; i < path.Count; i++)
            {
                var currentNode = path[i];
                var previousNode = path[i - 1];
                // The last waypoint uses End or Start as its next node. For example, current
                // (3,2), previous (2,2) and next (3,3) give directions (-1,0) and (0,1), which are
                // at 90°, so a curve is chosen.
                var nextNode = i < (path.Count - 1) ? path[i + 1] : (ascending ? _dungeonLevel.End : _dungeonLevel.Start);
                var worldPosition = _dungeonLevel.DungeonGrid.GetWorldPosition3D(currentNode.Position);

                var previousDirection = previousNode.Position - currentNode.Position;
                var nextDirection = nextNode.Position - currentNode.Position;

                var currentPathDirections = new List<Vector2Int> { previousDirection, nextDirection };

                // The start and end cells keep their fixed prefab rooms and are only linked.
                if (currentNode != _dungeonLevel.End && currentNode != _dungeonLevel.Start)
                {
                    RoomBiome roomBiome = GetRoomBiomeForPosition(currentNode.Position);
                    Room currentRoomPrefab = GetRoomPrefabForDirections(currentPathDirections, roomBiome);
                    Room currentRoom = SpawnRoom(currentRoomPrefab, worldPosition);

                    if (currentNode.Room != null)
                    {
                        Room existingRoom = currentNode.Room;

                        // Takes the union of both door layouts. For example, a corridor
                        // (-1,0),(1,0) plus a curve (1,0),(0,1) gives three directions, so a
                        // T-junction is chosen.
                        var mergedDirections = GetDirectionsForRooms(currentRoom, existingRoom);

                        Room mergedRoomPrefab = GetRoomPrefabForDirections(mergedDirections, existingRoom.RoomMetadata.RoomBiome);
                        if (mergedRoomPrefab != null)
                        {
                            Room mergedRoom = SpawnRoom(mergedRoomPrefab, worldPosition);
                            // Each door of the old room that has a link passes that link to the
                            // door of the merged room facing the same way. ConnectDoors still
                            // refuses pairs of the same type.
                            foreach (Door existingDoor in existingRoom.Doors)
                            {
                                foreach (Door mergedDoor in mergedRoom.Doors)
                                {
                                    if (existingDoor.ConnectedDoor != null && existingDoor.Direction == mergedDoor.Direction)
                                    {
                                        ConnectDoors(existingDoor.ConnectedDoor, mergedDoor);
                                    }
                                }
                            }
                            DestroyRoom(currentRoom);
                            DestroyRoom(existingRoom);
                            currentRoom = mergedRoom;
                        }
                        else
                        {
                            // When no prefab fits the merge, the new room is discarded, the
                            // existing room stays, and this step makes no door link.
                            DestroyRoom(currentRoom);
                            continue; 
                        }
                    }

                    currentNode.Room = currentRoom;
                }

                // previousDirection points from the current cell to the previous one. For example,
                // previous (2,2) and current (3,2) give (-1,0), so the previous room uses its
                // (1,0) door and the current room uses its (-1,0) door.
                var previousNodeDoor = previousNode.Room.GetDoorForDirection(-previousDirection);
                var currentNodeDoor = currentNode.Room.GetDoorForDirection(previousDirection);
                ConnectDoors(previousNodeDoor, currentNodeDoor);
            }
        }

        RoomBiome GetRoomBiomeForPosition(Vector2Int position)
        {
            // The default is Forest; only cells in the central sub-grid are Graveyard.
            RoomBiome pickedBiome = RoomBiome.Forest;

            if (_subGridCoordinates.Contains(position))
            {
                pickedBiome = RoomBiome.Graveyard;
            }
            return pickedBiome;
        }

        public void ConnectDoors(Door exitDoor, Door enterDoor)
        {
            // Only doors of different types are linked; otherwise an error is logged and neither
            // door changes. The link is set on both sides.
            if (exitDoor.DoorType == enterDoor.DoorType)
            {
                DebugLogger.Error("Cannot connect doors of the same type.");
                return;
            }
            exitDoor.ConnectedDoor = enterDoor;
            enterDoor.ConnectedDoor = exitDoor;
        }

        private Room GetRoomPrefabForDirections(List<Vector2Int> targetDirections, RoomBiome targetBiome)
        {
            // The door count and the angle pick the category: two directions at 90° use curves,
            // three use T-junctions, four use junctions, and anything else uses corridors.
            var directionalRooms = _corridors;

            if (targetDirections.Count == 2 && Vector2.Angle(targetDirections[0], targetDirections[1]) == 90f)
            {
                directionalRooms = _curves;
            }
            else if (targetDirections.Count == 3)
            {
                directionalRooms = _tJunctions;
            }
            else if (targetDirections.Count == 4)
            {
                directionalRooms = _junctions;
            }

            // A prefab qualifies when every requested direction matches one of its doors and its
            // biome equals the target. Extra doors are not excluded.
            var eligibleRooms = directionalRooms
                .Where(room => targetDirections.All(
                    targetDirection => room.Doors.Any(door => door.Direction == targetDirection)
                        && room.RoomMetadata.RoomBiome == targetBiome))
                .ToList();

            if (eligibleRooms.Count == 0)
            {
                // Returning null tells a merge to give up, which also keeps GetRandomItemFromList
                // from throwing.
                return null;
            }

            return GetRandomItemFromList(eligibleRooms);
        }

        public List<Vector2Int> GetDirectionsForRooms(Room currentRoom, Room existingRoom)
        {
            // Duplicates are removed, so a shared direction counts once toward the junction
            // category.
            return currentRoom.GetAllDoorDirections()
                            .Concat(existingRoom.GetAllDoorDirections())
                            .Distinct()
                            .ToList();
        }

        public Room SpawnRoom(Room roomPrefab, Vector3 worldPosition)
        {
            return SpawnRoom(roomPrefab, worldPosition, Quaternion.identity);
        }
        public Room SpawnRoom(Room roomPrefab, Vector3 worldPosition, Quaternion rotation)
        {
            // The target cell's node is added to RoomNodes only once, even when a merge spawns
            // several rooms there. The room itself is always added to RoomList.
            _dungeonLevel.DungeonGrid.GetGridCoordinatesFromWorldPosition3D(worldPosition, out int xCoordinate, out int yCoordinate);
            Room room = Instantiate(roomPrefab, worldPosition, rotation, _dungeonLevel.transform);
            if (!_dungeonLevel.RoomNodes.Contains(_dungeonLevel.DungeonGrid[xCoordinate, yCoordinate]))
            {
                _dungeonLevel.RoomNodes.Add(_dungeonLevel.DungeonGrid[xCoordinate, yCoordinate]);
            }
            _dungeonLevel.RoomList.Add(room);
            return room;
        }

        private void DestroyRoom(Room room)
        {
            _dungeonLevel.RoomList.Remove(room);
            Destroy(room.gameObject);
        }

        private T GetRandomItemFromList<T>(List<T> list)
        {
            if (list == null || list.Count == 0)
            {
                throw new ArgumentException("The list is null or empty.");
            }
            // The integer overload of Random.Range excludes its upper bound, so the index stays
            // between 0 and Count-1.
            return list[Random.Range(0, list.Count)];
        }

        public void ResetGeneration()
        {
            DebugLogger.Log("Reset Dungeon Generation");
            // No new seed is set, so the rebuilt dungeon continues the current random sequence.
            // The new level starts unfinished, so Update resumes generation.
            Destroy(_dungeonLevel.gameObject);
            StartGeneration();
            _biasedAStar = new BiasedAStarAlgorithm(_AStarBiasFactor, _dungeonLevel);
        }
    }
}
