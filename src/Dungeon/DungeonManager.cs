/*
 * Moves the player between rooms and reacts to the end of dungeon generation. In OnEnable it finds
 * the tagged Player object and subscribes to two static events: generation completion, which fades
 * the camera in and plays the dungeon theme, and Door.OnPlayerEnterDoor. On a door event it fades
 * the camera, warps the player's NavMeshAgent to the connected door after half a second, hides
 * rooms away from the target room and spawns that room's enemies. A cheat input action sends the
 * player to a door of the end room the same way. Unity runs OnEnable before Start, so the player
 * object is found before Start reads the agent from it.
 */
using UnityEngine;
using VALLATRO.Player;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.InputSystem;

namespace VALLATRO.Dungeon
{
    public class DungeonManager : Singleton<DungeonManager>
    {
        [SerializeField] DungeonGenerator _dungeonGenerator;
        [SerializeField] PlayerActionHandler _playerActionHandler;
        [SerializeField] CameraFade _cameraFade;

        GameObject _player;

        NavMeshAgent _playerAgent;

        private void Start()
        {
            _playerActionHandler = PlayerActionHandler.Instance;
            _player = _player.gameObject;
            _playerAgent = _player.GetComponent<NavMeshAgent>();

            if (_dungeonGenerator == null)
            {
                // A missing tagged object leaves the generator null instead of throwing here.
                _dungeonGenerator = GameObject.FindGameObjectWithTag("DungeonGenerator")?.GetComponent<DungeonGenerator>();
            }
        }

        public void TeleportToBoos(InputAction.CallbackContext context)
        {
            var room = _dungeonGenerator.DungeonLevel.End.Room;
            // The end room may have been deactivated by DisableUnecessaryRooms, so it is switched
            // on before its door position is read.
            room.gameObject.SetActive(true);
            Vector3 bossSpawnPoint = room.GetRandomDoor().transform.position;
            _cameraFade.Transition();
            StartCoroutine(Teleport(_playerAgent, _playerActionHandler, bossSpawnPoint));
        }

        private void OnEnable()
        {
            if (_player == null)
            {
                _player = GameObject.FindGameObjectWithTag("Player");
            }

            // Both static event subscriptions are removed in OnDisable; otherwise the events would
            // keep calling this manager.
            DungeonGenerator.OnDungeonGenerationCompleted += DungeonGenerationFinished;
            Door.OnPlayerEnterDoor += TeleportPlayerToNextDoor;

            var actions = _player.GetComponent<PlayerInput>().actions;

            var bossCheat = actions.FindAction("CheatCodeTPBoss");

            bossCheat.started += TeleportToBoos;
        }

        private void OnDisable()
        {
            DungeonGenerator.OnDungeonGenerationCompleted -= DungeonGenerationFinished;
            Door.OnPlayerEnterDoor -= TeleportPlayerToNextDoor;
            // The cheat action is unhooked only while the player reference is still set.
            if (_player != null )
            {
                var actions = _player.GetComponent<PlayerInput>().actions;
                var bossCheat = actions.FindAction("CheatCodeTPBoss");
                bossCheat.started -= TeleportToBoos;
            }
        }

        private void DungeonGenerationFinished()
        {
            _cameraFade.FadeIn();
            SoundManager.Instance.PlayDungeonTheme();
        }

        private void TeleportPlayerToNextDoor(Vector3 nextDoorPosition, Room nextRoom)
        {
            DebugLogger.Log($"Teleport Player to Position {nextDoorPosition}");
            _cameraFade.Transition();
            StartCoroutine(Teleport(_playerAgent, _playerActionHandler, nextDoorPosition));
            // Room culling and enemy spawning happen at once, while the warp waits half a second
            // behind the fade.
            _dungeonGenerator.DisableUnecessaryRooms(nextRoom.transform.position);
            nextRoom.SpawnEnemies();
        }

        private IEnumerator Teleport(NavMeshAgent playerAgent, PlayerActionHandler actionHandler, Vector3 position)
        {
            // The action handler stays off for the half-second wait and the warp, then is turned
            // back on.
            actionHandler.enabled = false;
            yield return new WaitForSeconds(0.5f);
            // NavMeshAgent.Warp moves the agent directly to the position without walking a path.
            _playerAgent.Warp(position);
            actionHandler.enabled = true;
        }
    }
}
