/*
 * Stores an ordered, serializable list of waypoints that can be enumerated, indexed and counted
 * like a list. The generator fills it from the A* search and reads it by index, treating waypoint
 * 0 as the start cell. The editor gizmos in DungeonLevel draw lines between consecutive waypoints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Dungeon
{
    [Serializable]
    public class Path<T> : IEnumerable<T>
    {
        [SerializeField] private List<T> _waypoints = new List<T>();
        public List<T> Waypoints { get => _waypoints; set => _waypoints = value; }

        public Path()
        {
            _waypoints = new List<T>();
        }

        public void Add(T waypoint)
        {
            _waypoints.Add(waypoint);
        }

        public void Insert(int index, T waypoint)
        {
            // Valid indices run from 0 to Count inclusive, and Count appends. An out-of-range
            // index logs an error and leaves the path unchanged instead of throwing.
            if (index >= 0 && index <= _waypoints.Count)
            {
                _waypoints.Insert(index, waypoint);
            }
            else
            {
                DebugLogger.Error("Index out of range. Waypoint not inserted.");
            }
        }

        public bool Contains(T item)
        {
            return _waypoints.Contains(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _waypoints.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Reads and writes go straight to the list, so an out-of-range index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public T this[int index] { get => _waypoints[index]; set => _waypoints[index] = value; }
        public int Count => _waypoints.Count;
    }
}
