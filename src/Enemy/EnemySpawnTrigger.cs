/*
 * Turns a player entering this trigger into one enemy spawn for the room it sits in.
 */
using VALLATRO.Dungeon;
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class EnemySpawnTrigger : MonoBehaviour
    {
        private Room _room;

        private void Start()
        {
            // The trigger belongs to the room it stands in.
            _room = GetComponentInParent<Room>();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                _room.SpawnEnemies();
                // Disabling the trigger stops later entries from spawning the room's enemies
                // again.
                gameObject.SetActive(false);
            }
        }
    }
}
