/*
 * Drives one door of a room: it works out which way it faces from its transform, stores the door
 * it is linked to in a neighbouring room, and reports when the player walks through. Doors facing
 * +y or +x on the grid are Exit doors, and doors facing -y or -x are Enter doors. When the player
 * enters the trigger of an Exit door, the static OnPlayerEnterDoor event sends out the position
 * and room of the connected door. Unlocking turns the collider into a trigger and plays the
 * opening animation, which is what lets that entry be detected.
 */
using UnityEngine;
using System;

namespace VALLATRO.Dungeon
{
    public class Door : MonoBehaviour
    {
        [SerializeField] private DoorType _doorType;

        [SerializeField] private Room _roomParent;

        [SerializeField] private Vector3 _direction;

        [SerializeField] private Door _connectedDoor;

        [SerializeField] private Collider _doorCollider;

        [SerializeField] private bool _isDoorUnlocked;

        [SerializeField] Animator _doorAnimator;

        public static event Action<Vector3, Room> OnPlayerEnterDoor;

        private void Awake()
        {
            // Awake always replaces the serialized room with the parent's Room component, so the
            // door object must be a direct child of its room.
            _roomParent = transform.parent.gameObject.GetComponent<Room>();
            if (_doorAnimator == null)
            {
                _doorAnimator = GetComponentInChildren<Animator>();
            }
            if (_doorCollider == null)
            {
                _doorCollider = GetComponent<Collider>();
            }
        }

        public DoorType DoorType 
        { 
            get { return _doorType; } 
            set => _doorType = value; 
        }

        public Room RoomParent
        {
            get { return _roomParent; }
            set { _roomParent = value; }
        }

        /// <summary>
        /// Takes the local right axis, keeps only its world x and z parts, and rounds them. For
        /// example, a door turned 90° about y has right = (0,0,-1), which gives (0,-1), that is
        /// Vector2Int.down.
        /// </summary>
        public Vector2Int Direction => new Vector2Int(Mathf.RoundToInt(transform.transform.right.x), Mathf.RoundToInt(transform.transform.right.z));

        /// <summary>
        /// Uses the same right axis in 3D with rounding; it is used for the editor gizmo ray.
        /// </summary>
        public Vector3Int Direction3D => Vector3Int.RoundToInt(transform.rotation * Vector3.right);

        public Door ConnectedDoor 
        { 
            get { return _connectedDoor; }
            set => _connectedDoor = value; 
        }


        public bool IsDoorUnlocked
        {
            get { return _isDoorUnlocked; }
            // Setting the flag always runs UnlockDoor. Setting it to false only stores the flag
            // and does not close the door.
            set
            {
                _isDoorUnlocked = value;
                UnlockDoor(_isDoorUnlocked);
            }
        }


        private void UnlockDoor(bool isUnlocked)
        {
            // Nothing changes while no collider was found in Awake.
            if(isUnlocked && _doorCollider != null)
            {
                // A trigger collider stops blocking the player and lets OnTriggerEnter fire.
                _doorCollider.isTrigger = true;
                _doorAnimator.SetTrigger("openDoor");
            }
        }

        public void SetDoorType()
        {
            // The type follows the rounded Direction. A door that is not axis-aligned keeps its
            // previous type and only logs a message.
            if (Direction == Vector2Int.up || Direction == Vector2Int.right)
            {
                _doorType = DoorType.Exit;
            }
            else if (Direction == Vector2Int.down || Direction == Vector2Int.left)
            {
                _doorType = DoorType.Enter;
            }
            else
            {
                DebugLogger.Log("Door does not point North, East, South, or West");
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                // Only Exit doors raise the event, and the connected door must already be set by
                // DungeonGenerator.ConnectDoors.
                if(_doorType == DoorType.Exit){
                OnPlayerEnterDoor?.Invoke(_connectedDoor.transform.position, _connectedDoor.RoomParent);
                }
            }
        }

        private void OnDrawGizmos()
        {
            Ray ray = new Ray(transform.position, Direction3D);
            Gizmos.color = Color.blue;
            Gizmos.DrawRay(ray);
        }
    }
}
