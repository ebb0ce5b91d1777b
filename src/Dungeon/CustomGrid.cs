/*
 * Keeps one reference per cell in a fixed two-dimensional array and turns cell coordinates into
 * world positions and back with a single step size, so converting a cell's world position back
 * gives the same cell. The neighbour queries go through BoundsCheck and stay inside the array, but
 * the indexers do no checking of their own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Dungeon
{
    /// <summary>
    /// A width by height grid of cells laid on the world's XZ plane: grid x is world X and grid y
    /// is world Z, each cell cellSize + padding apart from the origin. Every cell starts empty.
    /// </summary>
    public class CustomGrid<T> where T : class
    {
        private readonly T[,] _cells;
        private readonly float _cellStep;
        private readonly Vector3 _origin;

        public CustomGrid(int width, int height, float cellSize, float padding, Vector3 origin)
        {
            Width = width;
            Height = height;
            // For example, cellSize 2 and padding 0.5 give a step of 2.5, so cell (3, 1) sits at
            // origin + (7.5, 0, 2.5).
            _cellStep = cellSize + padding;
            _origin = origin;
            _cells = new T[width, height];
        }

        public int Width { get; }
        public int Height { get; }

        public T this[int x, int y]
        {
            get => _cells[x, y];
            set => _cells[x, y] = value;
        }

        /// <summary>
        /// This indexer is read-only and does no bounds check, so coordinates out of range throw
        /// IndexOutOfRangeException from the array.
        /// </summary>
        public T this[Vector2Int coordinates] => _cells[coordinates.x, coordinates.y];

        public Vector3 GetWorldPosition3D(int x, int y) => _origin + new Vector3(x * _cellStep, 0f, y * _cellStep);

        public Vector3 GetWorldPosition3D(Vector2Int coordinates) => GetWorldPosition3D(coordinates.x, coordinates.y);

        public Vector2Int GetGridCoordinatesFromWorldPosition3D(Vector3 worldPosition)
        {
            Vector3 offset = worldPosition - _origin;
            // Each axis rounds to the nearest cell: with a step of 2.5, an x offset of 3.7 gives
            // 1.48, which rounds to 1. The result can be negative or past Width or Height, so
            // check it with BoundsCheck before indexing.
            return new Vector2Int(Mathf.RoundToInt(offset.x / _cellStep), Mathf.RoundToInt(offset.z / _cellStep));
        }

        public void GetGridCoordinatesFromWorldPosition3D(Vector3 worldPosition, out int x, out int y)
        {
            Vector2Int coordinates = GetGridCoordinatesFromWorldPosition3D(worldPosition);
            x = coordinates.x;
            y = coordinates.y;
        }

        public bool BoundsCheck(Vector2Int coordinates)
            => coordinates.x >= 0 && coordinates.y >= 0 && coordinates.x < Width && coordinates.y < Height;

        /// <summary>The in-bounds cells among the eight around the given one.</summary>
        public List<Vector2Int> GetAdjacentCellsAsCoords(Vector2Int coordinates)
        {
            var adjacent = new List<Vector2Int>();
            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    Vector2Int cell = new Vector2Int(coordinates.x + dx, coordinates.y + dy);
                    // The dx and dy test leaves out the cell itself, so a corner cell gets 3
                    // neighbours and an interior cell gets 8.
                    if ((dx != 0 || dy != 0) && BoundsCheck(cell))
                    {
                        adjacent.Add(cell);
                    }
                }
            }
            return adjacent;
        }

        /// <summary>The contents of the in-bounds side neighbours (up, down, left, right).</summary>
        public List<T> GetAdjacentCellsSimplified(Vector2Int coordinates)
        {
            var adjacent = new List<T>();
            foreach (Vector2Int direction in new[] { Vector2Int.up, Vector2Int.down, Vector2Int.left, Vector2Int.right })
            {
                if (BoundsCheck(coordinates + direction))
                {
                    // Empty cells add null entries, so the list's length counts the in-bounds
                    // sides, not the occupied ones.
                    adjacent.Add(this[coordinates + direction]);
                }
            }
            return adjacent;
        }
    }
}
