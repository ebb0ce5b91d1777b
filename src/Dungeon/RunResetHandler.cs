/*
 * After dungeon generation completes, points the virtual camera at the player and warps the
 * player's NavMeshAgent to the object tagged PlayerStartPoint. It unsubscribes itself once done,
 * so only the first completion after Awake moves the player.
 */
using Cinemachine;
using VALLATRO.Player;
using UnityEngine;
using UnityEngine.AI;

namespace VALLATRO.Dungeon
{
    public class RunResetHandler : MonoBehaviour
    {
        [SerializeField]
        private CinemachineVirtualCamera _camera;

        private void Awake()
        {
            DungeonGenerator.OnDungeonGenerationCompleted += SetPlayerSpawnPosition;
        }

        public void SetPlayerSpawnPosition()
        {
            Transform playerTransform = PlayerActionHandler.Instance.transform;
            _camera.Follow = playerTransform;
            Vector3 spawnPosition = GameObject.FindGameObjectWithTag("PlayerStartPoint").transform.position;
            playerTransform.GetComponent<NavMeshAgent>().Warp(spawnPosition);
            DungeonGenerator.OnDungeonGenerationCompleted -= SetPlayerSpawnPosition;
        }
    }
}
