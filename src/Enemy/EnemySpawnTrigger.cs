using VALLATRO.Dungeon;
using UnityEngine;

namespace VALLATRO.Enemy
{
    /// <summary>
    /// Starts the room's enemy spawning when the player first enters this trigger.
    /// </summary>
    public class EnemySpawnTrigger : MonoBehaviour
    {
        private Room _room;

        private void Start()
        {
            // Uses the first Room found in the scene, not necessarily the room this trigger
            // belongs to.
            _room = FindObjectOfType<Room>();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                _room.SpawnEnemies();
                // Deactivating the trigger keeps it from spawning a second time.
                gameObject.SetActive(false);
            }
        }
    }
}
