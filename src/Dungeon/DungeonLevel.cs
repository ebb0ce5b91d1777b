/*
 * Holds the state of one generated dungeon: the grid and its nodes, the start and end nodes, the
 * traced paths, the nodes that hold rooms, and the spawned rooms. DungeonGenerator fills these
 * lists and reads the two flags every frame to decide whether to add paths, finish the level or
 * stop. ResetDungeonLevel clears the room and door lists and empties every grid cell, destroying
 * any room a cell still holds. OnDrawGizmos draws each stored path in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Dungeon
{
    public class DungeonLevel : MonoBehaviour
    {
        [SerializeField] private List<Path<GridNode>> _paths = new List<Path<GridNode>>();
        [SerializeField] private List<GridNode> _nodes = new List<GridNode>();
        /// <summary>
        /// Only nodes whose cell has had a room spawned are kept here. DisableUnecessaryRooms walks
        /// this list to show or hide rooms.
        /// </summary>
        [SerializeField] private List<GridNode> _roomNodes = new List<GridNode>();
        [SerializeField] private List<Room> _roomList = new List<Room>();
        [SerializeField] private List<Door> _doorList = new List<Door>();
        [SerializeField] private List<Door> _openDoors = new List<Door>();

        private CustomGrid<GridNode> _dungeonGrid;

        private GridNode _startNode;
        private GridNode _endNode;

        /// <summary>
        /// Set once by DungeonGenerator after nav meshes are built; from then on Update skips all
        /// generation.
        /// </summary>
        private bool _generationCompleted = false;

        /// <summary>
        /// While true, GenerateDungeon keeps adding paths. It is cleared when the target path count
        /// is reached.
        /// </summary>
        private bool _generateDungeon = true;

        public List<Path<GridNode>> Paths
        {
            get { return _paths; }
            set { _paths = value; }
        }

        public List<GridNode> GridNodes
        {
            get { return _nodes; }
            set { _nodes = value; }
        }

        public List<GridNode> RoomNodes
        {
            get { return _roomNodes; }
            set { _roomNodes = value; }
        }

        public List<Room> RoomList
        {
            get { return _roomList; }
            set { _roomList = value; }
        }

        public List<Door> DoorList
        {
            get { return _doorList; }
            set { _doorList = value;}
        }

        public List<Door> OpenDoors
        {
            get { return _openDoors; }
            set { _openDoors = value; }
        }

        public CustomGrid<GridNode> DungeonGrid
        {
            get { return _dungeonGrid; }
            set { _dungeonGrid = value; }
        }

        public GridNode Start
        {
            get { return _startNode; }
            set { _startNode = value; }
        }

        public GridNode End
        {
            get { return _endNode; }
            set { _endNode = value; }
        }

        public bool GenerationCompleted
        {
            get { return _generationCompleted; }
            set { _generationCompleted = value; }
        }

        public bool GenerateDungeon
        {
            get { return _generateDungeon; }
            set { _generateDungeon = value; }
        }

        public void ResetDungeonLevel()
        {
            RoomList.Clear();
            DoorList.Clear();
            ClearDungeonGrid();
        }

        private void ClearDungeonGrid()
        {
            // Room objects held by grid nodes are destroyed, then every cell is set to null.
            // Paths, GridNodes, RoomNodes and OpenDoors keep their contents.
            for (int x = 0; x < DungeonGrid.Width; x++)
            {
                for (int y = 0; y < DungeonGrid.Height; y++)
                {
                    if (DungeonGrid[x, y] != null && DungeonGrid[x, y].Room != null)
                    {
                        Destroy(DungeonGrid[x, y].Room.gameObject);
                    }
                    DungeonGrid[x, y] = null;
                }
            }
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.blue;
            foreach (var path in _paths)
            {
                // Consecutive waypoints are joined, so a path of n waypoints gives n-1 segments.
                for (int i = 0; i < path.Count - 1; i++)
                {
                    Gizmos.DrawLine(_dungeonGrid.GetWorldPosition3D(path.Waypoints[i].Position), _dungeonGrid.GetWorldPosition3D(path.Waypoints[i + 1].Position));
                }
            }
        }
    }

}
