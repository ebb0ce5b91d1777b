/*
 * Spawns one pack of enemies for its room and opens the room's exits once all of them are gone.
 * StartEnemySpawning waits a grace period, then picks a pack centre within _spawnRadius of the
 * spawner. Each enemy is placed within _innerRadius of that centre, and a point is accepted only
 * if it lies near the NavMesh. Spawned enemies become children of the spawner, are kept in
 * _spawnedEnemies and get a back-reference, so each one removes itself on death. When the list
 * empties, the parent room opens its exit doors.
 */
using System.Collections;
using System.Collections.Generic;
using VALLATRO.Dungeon;
using UnityEngine;

namespace VALLATRO.Enemy
{

    public class EnemySpawner : MonoBehaviour
    {
        [SerializeField] private Room _parentRoom;
        [SerializeField] private float _gracePeriodDuration = 2f;
        [SerializeField] private float _spawnRadius = 20f;
        [SerializeField] private float _innerRadius = 3f;
        [SerializeField] private LayerMask _obstacleLayer;
        [SerializeField] private List<EnemyBase> _spawnedEnemies = new();
        
        /// <summary>
        /// One retry limit is used twice: up to 25 centres for a pack and, separately, up to 25
        /// points per enemy.
        /// </summary>
        private int _maxSpawnAttempts = 25;

        private void Start()
        {
            // Falls back to the nearest Room up the hierarchy when none is assigned in the
            // inspector.
            if (_parentRoom == null)
            {
                _parentRoom = GetComponentInParent<Room>();
            }
        }

        public void StartEnemySpawning(SO_EnemyPack enemyPack)
        {
            StartCoroutine(RunSpawner(enemyPack));
        }

        private IEnumerator RunSpawner(SO_EnemyPack enemyPack)
        {
            yield return new WaitForSeconds(_gracePeriodDuration);
            
            // A null pack ends the coroutine after the grace period without spawning anything.
            if (enemyPack != null)
            {
                SpawnEnemyPack(enemyPack);
            }
        }

        private void SpawnEnemyPack(SO_EnemyPack enemyPack)
        {
            var spawnLocation =  transform.position + GetRandomSpawnPositionWithinRadius(_spawnRadius);
            
            // Only the centre is checked here. Each enemy then searches for its own point, so a
            // valid centre can still yield fewer enemies than the pack lists. With no valid centre
            // in 25 tries, nothing spawns and an error is logged.
            for (int i = 0; i < _maxSpawnAttempts; i++)
            {
                if (IsPositionValid(spawnLocation))
                {
                    foreach (EnemyBase enemy in enemyPack.Pack)
                    {
                        SpawnEnemy(enemy, spawnLocation);
                    }
                    return;
                }
                // Update spawn location for the next attempt
                spawnLocation =  transform.position + GetRandomSpawnPositionWithinRadius(_spawnRadius);
            }
            
            Debug.LogError("Failed to find a valid spawn position after multiple attempts.");

        }

        private void SpawnEnemy(EnemyBase enemyPrefab, Vector3 spawnPoint)
        {
            // An enemy that finds no valid point in its 25 tries is skipped with a warning, and
            // the rest of the pack still spawns.
            for(int i = 0; i < _maxSpawnAttempts; i++)
            {
                var spawnLocation = spawnPoint + GetRandomSpawnPositionWithinRadius(_innerRadius);
                
                if(IsPositionValid(spawnLocation))
                {
                    var spawnedEnemy = Instantiate(enemyPrefab, spawnLocation, Quaternion.identity, transform);
                    _spawnedEnemies.Add(spawnedEnemy);
                    // The back-reference lets EnemyBase.OnDeath call RemoveEnemyFromList on this
                    // spawner.
                    spawnedEnemy.EnemySpawner = this;
                    return;
                }
            }
            
            Debug.LogWarning("Failed to spawn an enemy after multiple attempts at position: " + spawnPoint);
            
        }

        private bool IsPositionValid(Vector3 spawnPosition) 
        {    
            bool result = IsPositionOnNavMesh(spawnPosition);
            Debug.Log($"Spawn Position: {spawnPosition}, Result: {result}");
            return result;
        }
        
        private bool IsNotOverlapping(Vector3 spawnLocation, float enemyColliderRadius)
        {
            // Perform overlap sphere logic to check for obstacles
            var overlapping = Physics.OverlapSphere(spawnLocation, enemyColliderRadius, _obstacleLayer);
            return overlapping.Length == 0;
        }

        private bool IsPositionOnNavMesh(Vector3 spawnPosition)
        {
            // Check if the position is on the navmesh
            var navMeshHit = new UnityEngine.AI.NavMeshHit();
            // Succeeds when NavMesh.SamplePosition finds a point within 1 unit for the
            // NormalSurface agent type, across all areas (mask -1). The hit data is discarded, so
            // the enemy is placed at the tested point, not the snapped one.
            return UnityEngine.AI.NavMesh.SamplePosition(spawnPosition, out navMeshHit, 1f, new UnityEngine.AI.NavMeshQueryFilter()
                {
                    agentTypeID = NavMeshManager.Instance.NormalSurface.agentTypeID,
                    areaMask = -1
                });
        }

        private Vector3 GetRandomSpawnPositionWithinRadius(float radius)
        {
            // x and z come from one point of the unit sphere, so the offset stays within the radius.
            Vector3 offset = Random.insideUnitSphere;
            // For example, radius 20 and a unit-sphere point (0.5, 0.9, -0.3) give (10, 0, -6).
            // The y of 0 keeps spawns at the spawner's height.
            return new Vector3(offset.x, 0f, offset.z) * radius;
        }

        public void RemoveEnemyFromList(EnemyBase deadEnemy)
        {
            _spawnedEnemies.Remove(deadEnemy);
            if (AllEnemiesKilled())
            {
                _parentRoom.OpenExitDoors();
            }
        }
        
        /// <summary>
        /// True whenever the list is empty, which includes the time before any spawn if the
        /// serialized list starts empty.
        /// </summary>
        public bool AllEnemiesKilled()
        {
            return _spawnedEnemies.Count <= 0;
        }
        
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, _spawnRadius);
        }
    }
}
