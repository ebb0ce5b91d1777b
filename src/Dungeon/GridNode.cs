/*
 * Stands for one cell of the dungeon grid. It stores the cell's coordinates and the room placed
 * there, plus the A* data: a parent link used to rebuild paths, the G and H costs, and their sum
 * F. CompareTo orders nodes by F, so sorting or a priority queue returns the cheapest candidate
 * first. For example, G 3 and H 4 give F 7, which comes before a node with F 8.
 */
using System;
using UnityEngine;

namespace VALLATRO.Dungeon
{
    [Serializable]
    public class GridNode : IComparable<GridNode>
    {
        [SerializeField]
        private Vector2Int _position;
        [SerializeField]
        private GridNode _parent;
        [SerializeField]
        private Vector2Int _parentPosition;
        [SerializeField]
        private Room _room;
        [SerializeField]
        private float _gCost; // The cost of reaching the node from the start node
        [SerializeField]
        private float _hCost; // The heuristic cost of reaching the goal from the node

        public GridNode(Vector2Int position, GridNode parent, float gCost, float hCost)
        {
            _position = position;
            _parent = parent;
            _gCost = gCost;
            _hCost = hCost;
        }

        public Vector2Int Position { get => _position; set => _position = value; }

        public GridNode Parent { get => _parent; set => _parent = value; }

        public float HCost { get => _hCost; set => _hCost = value; }

        public float GCost { get => _gCost; set => _gCost = value; }

        public float FCost
        {
            get { return _gCost + _hCost; }
        }

        /// <summary>
        /// Cells without a room hold null. The generator replaces this reference when rooms are
        /// merged.
        /// </summary>
        public Room Room { get => _room; set => _room = value; }

        /// <summary>
        /// Equal F costs compare as 0, so ties keep no fixed order. Passing null throws because
        /// other.FCost is read.
        /// </summary>
        public int CompareTo(GridNode other)
        {
            return FCost.CompareTo(other.FCost);
        }

    }
}
