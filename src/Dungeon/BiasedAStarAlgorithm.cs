using System.Collections.Generic;
using UnityEngine;
namespace VALLATRO.Dungeon
{
    /// <summary>
    /// A* on the dungeon grid with random noise in the heuristic, so repeated runs give different
    /// winding paths. The nodes are shared grid objects, and their costs and parents are
    /// overwritten on each search.
    /// </summary>
    public class BiasedAStarAlgorithm
    {
        private float _biasFactor;

        private DungeonLevel _dungeonLevel;
        private CustomGrid<GridNode> _grid;

        public BiasedAStarAlgorithm(float biasFactor, DungeonLevel dungeonLevel)
        {
            _biasFactor = biasFactor;
            _dungeonLevel = dungeonLevel;
            _grid = dungeonLevel.DungeonGrid;
        }

        /// <summary>
        /// Find a path from start to goal location using biased A* algorithm.
        /// </summary>
        public Path<GridNode> FindBiasedAStarPath(Vector2Int startGridPos, Vector2Int goalGridPos, Vector2Int direction, bool ascending)
        {
            DebugLogger.Log($"Try to find a valid path from StartPos:{startGridPos} to GoalPos:{goalGridPos}!");
            PriorityQueue<GridNode> openSet = new PriorityQueue<GridNode>();
            HashSet<Vector2Int> closedSet = new HashSet<Vector2Int>();

            // add start node to list
            var firstNeighbourGridPos = GetFirstNeighbour(startGridPos, direction);
            GridNode startNode = _grid[startGridPos.x, startGridPos.y];
            GridNode startNeighbourNode = _grid[firstNeighbourGridPos.x, firstNeighbourGridPos.y];

            startNode.HCost = GetManhattanDistance(startGridPos, goalGridPos);
            startNeighbourNode.HCost = GetManhattanDistance(firstNeighbourGridPos, goalGridPos);
            // The start cell ends the path, so a parent that a previous search left on it is cleared.
            startNode.Parent = null;
            startNeighbourNode.Parent = startNode;
            openSet.Enqueue(startNeighbourNode);

            while (openSet.Count > 0)
            {
                GridNode current = openSet.Dequeue();

                if (current.Position == goalGridPos)
                {
                    // path found, reconstruct and return it
                    return ReconstructPath(current);
                }

                closedSet.Add(current.Position);

                foreach (Vector2Int neighbourGridPos in GetNeighbours(current.Position, ascending))
                {
                    if (!closedSet.Contains(neighbourGridPos))
                    {
                        GridNode neighbourNode = _grid[neighbourGridPos.x, neighbourGridPos.y];
                        // Every step costs 1, so G counts cells walked.
                        float tentativeGCost = current.GCost + 1; // assuming the cost to move to a neighbour is 1

                        // A node that is not queued gets fresh costs even if a previous search
                        // left lower values on it.
                        if (!openSet.Contains(neighbourNode) || tentativeGCost < neighbourNode.GCost)
                        {
                            neighbourNode.GCost = tentativeGCost;

                            // Include a random bias in the heuristic
                            neighbourNode.HCost = GetManhattanDistance(neighbourGridPos, goalGridPos) +
                                                  _biasFactor * Random.Range(-_biasFactor, _biasFactor);

                            neighbourNode.Parent = current;

                            if (!openSet.Contains(neighbourNode))
                            {
                                openSet.Enqueue(neighbourNode);
                            }
                            else
                            {
                                openSet.UpdatePriority(neighbourNode);
                            }
                        }
                    }
                }
            }

            // no path found
            DebugLogger.Log($"Failed to find a valid path from StartPos:{startGridPos} to GoalPos:{goalGridPos}!");
            return new Path<GridNode>();
        }

        /// <summary>
        /// Returns potential neighbour positions for pathfinding algorithm.
        /// This mainly depends on the chosen pathfinding direction. (this method can be ignored
        /// when solely using corridor end nodes only, but is needed if all different corridor
        /// points are included, where it makes sense to break and change direction in the middle of a corridor)
        /// </summary>
        public List<Vector2Int> GetNeighbours(Vector2Int currentGridPosition, bool ascending)
        {
            List<Vector2Int> neighbours = new List<Vector2Int>();
            // Only forward steps are offered, so the corridor is monotone and cannot revisit or
            // loop.
            int dir = ascending ? 1 : -1;

            // should be no backtracking towards origin, hence we only need two neighbours
            var vNeighbour = new Vector2Int(currentGridPosition.x, currentGridPosition.y + dir);
            var hNeighbour = new Vector2Int(currentGridPosition.x + dir, currentGridPosition.y);

            if (_grid.BoundsCheck(vNeighbour))
                neighbours.Add(vNeighbour);
            if (_grid.BoundsCheck(hNeighbour))
                neighbours.Add(hNeighbour);

            return neighbours;
        }

        private Vector2Int GetFirstNeighbour(Vector2Int gridPosition, Vector2Int direction)
        {
            var neighbourResult = gridPosition + direction;
            _grid.BoundsCheck(neighbourResult);
            return neighbourResult;
        }

        /// <summary>
        /// Constructs a path by walking back from the goalNode to the start node.
        /// </summary>
        /// <remarks>Every child node points to its parent node. Start node has parent node equal to NULL.</remarks>
        /// <param name="goalNode">The goal node.</param>
        /// <returns>The best path found, ordered from the start node to the goal node.</returns>
        private Path<GridNode> ReconstructPath(GridNode goalNode)
        {
            Path<GridNode> path = new Path<GridNode>();
            // Walks parents until null. This relies on the chain from the goal reaching a node
            // with a null parent.
            for (GridNode currentNode = goalNode; currentNode != null; currentNode = currentNode.Parent)
            {
                path.Insert(0, currentNode);
            }

            return path;
        }

        private float GetBiasedHeuristic(Vector2Int a, Vector2Int b)
        {
            float randomBiasFactor = UnityEngine.Random.Range(0.8f, 1.2f);
            return GetManhattanDistance(a, b) * randomBiasFactor;
        }

        // heuristic function H for A*
        private float GetManhattanDistance(Vector2Int a, Vector2Int b)
        {
            // On a 4-way grid with unit steps, this never overestimates the unbiased cost. For
            // (1,2) to (4,0), the result is 3 + 2 = 5.
            return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
        }
    }
}
