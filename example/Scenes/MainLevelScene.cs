/*
 * Builds the dungeon level. It adds the shared managers, a tagged player start point, a
 * NavMeshManager with a normal and a ghost surface, and a DungeonGenerator set to a fixed string
 * seed, whose rooms Rooms.Fill stocks with a mini boss and two enemy packs. One projectile pool is
 * shared by the start pool, the ranged enemy and the mini boss. The player, a following camera, an
 * opaque fade canvas, the DungeonManager, the UI canvas with its pause menu, and the level exit
 * follow. HomeScene also uses PauseMenu, passing a null parent and its HomeSegmentManager.
 */
using Cinemachine;
using Unity.AI.Navigation;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VALLATRO;
using VALLATRO.Dungeon;
using VALLATRO.Enemy;
using VALLATRO.Player;
using static Example.Host;

namespace Example
{
    /// <summary>The dungeon scene "MainLevel", built in code as the Unity scene and prefabs set it.</summary>
    public static class MainLevelScene
    {
        /// <summary>The level's seed; a fixed one makes the layout the same on every run.</summary>
        public static string Seed = "1234";

        public static void Build()
        {
            Managers.Build();
            Make("PlayerStartPoint").tag = "PlayerStartPoint";
            Make("InputBuffer", null, typeof(InputBuffer));
            Make("CooldownHandler", null, typeof(CooldownHandler));

            var navMeshManager = Make("NavMeshManager").AddComponent<NavMeshManager>();
            // Unlike the tutorial scene, these surfaces are not baked here.
            Set(navMeshManager, "_navMeshSurfaces", new[]
            {
                Make("NormalSurface", navMeshManager.transform, typeof(NavMeshSurface)).GetComponent<NavMeshSurface>(),
                Make("GhostSurface", navMeshManager.transform, typeof(NavMeshSurface)).GetComponent<NavMeshSurface>(),
            });

            GameObject generatorObject = Make("DungeonGenerator");
            generatorObject.tag = "DungeonGenerator";
            var generator = generatorObject.AddComponent<DungeonGenerator>();
            Set(generator, "_randomizeSeed", false);
            Set(generator, "_stringSeed", Seed);
            Set(generator, "_roomSize", (int)Rooms.Size);
            // The same pool object goes to StartObjectPool, the mini-boss builder and the ranged
            // enemy, so all of them draw on one pool.
            ScriptableObjectObjectPool pool = Enemies.ProjectilePool();
            Set(Make("StartObjectPool").AddComponent<StartObjectPool>(), "scriptableObjectObjectPool", pool);
            // The lambda builds a mini boss, with the shared pool, for whatever room Fill passes.
            // The packs are a single melee enemy, and a charger with a ranged enemy.
            Rooms.Fill(generator, room => MiniBossPrefab.Build(room, pool), Enemies.Pack("MeleePack", Enemies.Melee()),
                Enemies.Pack("MixedPack", Enemies.Charger(), Enemies.Ranged(pool)));

            GameObject player = PlayerPrefab.Build(Vector3.zero);
            PlayerPrefab.Hotbar(player);

            GameObject camera = Make("Main Camera", null, typeof(Camera));
            // Unity's Camera.main looks up this MainCamera tag.
            camera.tag = "MainCamera";
            // Starts 15 units up and 10 units back on both x and z from the player's origin.
            // CameraFollow then eases towards the player with a smooth time of 0.2.
            camera.transform.position = new Vector3(-10f, 15f, -10f);
            Set(camera.AddComponent<CameraFollow>(), "target", player.transform);
            Set(camera.GetComponent<CameraFollow>(), "smoothTime", 0.2f);
            var virtualCamera = Make("VirtualCamera", null, typeof(CinemachineVirtualCamera)).GetComponent<CinemachineVirtualCamera>();
            Set(Make("RunResetHandler").AddComponent<RunResetHandler>(), "_camera", virtualCamera);

            GameObject fade = Make("FadeCanvas", null, typeof(Canvas), typeof(CanvasGroup), typeof(Image));
            var cameraFade = fade.AddComponent<CameraFade>();
            Set(cameraFade, "_image", fade.GetComponent<Image>());
            Set(cameraFade, "_canvasGroup", fade.GetComponent<CanvasGroup>());
            // Alpha 1 makes the fade canvas fully opaque when the scene opens.
            fade.GetComponent<CanvasGroup>().alpha = 1f;
            var dungeonManager = Make("DungeonManager").AddComponent<DungeonManager>();
            SceneOnly(dungeonManager, navMeshManager);
            Set(dungeonManager, "_dungeonGenerator", generator);
            Set(dungeonManager, "_cameraFade", cameraFade);

            GameObject canvas = Make("DungeonCanvas", null, typeof(Canvas));
            var canvasManager = canvas.AddComponent<CanvasManager>();
            // Home is routed to CanvasManager.ReturnToHomeSegment instead of the menu's own
            // handler. This scene has no HomeSegmentManager, so null goes in.
            Set(canvasManager, "pauseMenu", PauseMenu(canvas.transform, null, canvasManager.ReturnToHomeSegment));

            // The level's exit in the start room's south-west corner, with its popup. Its body is not kinematic, so the
            // kinematic player's touch brings OnCollisionEnter.
            GameObject exit = Make("LevelExit", null, typeof(BoxCollider), typeof(Rigidbody));
            // A 2-unit cube centred at (-10, 0, -10), covering x and z from -11 to -9.
            exit.transform.position = new Vector3(-10f, 0f, -10f);
            exit.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
            GameObject popup = Make("ExitPopup", canvas.transform, typeof(Image));
            var levelManager = Set(exit.AddComponent<LevelManager>(), "popup", popup);
            Set(levelManager, "collider", exit.GetComponent<BoxCollider>());
            // ReturnHome leads to the same ReturnToHomeSegment as the pause menu's Home button;
            // Stay closes the popup through LevelManager.CloseUI.
            Make("ReturnHomeButton", popup.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(canvasManager.ReturnToHomeSegment);
            Make("StayButton", popup.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(levelManager.CloseUI);
        }

        /// <summary>The pause menu with its Resume, Home and Exit buttons wired to PauseMenu; Home goes to <paramref name="goHome"/> where given.</summary>
        public static GameObject PauseMenu(Transform parent, HomeSegmentManager home, UnityAction goHome = null)
        {
            GameObject menu = Make("PauseMenu", parent, typeof(Image));
            var pause = Set(menu.AddComponent<PauseMenu>(), "homeSegmentManager", home);
            Make("ResumeButton", menu.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(pause.OnResumeButton);
            // When no handler is given, as in the home scene, the ?? falls back to the menu's own
            // OnHomeSegmentButton.
            Make("HomeButton", menu.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(goHome ?? pause.OnHomeSegmentButton);
            Make("ExitButton", menu.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(pause.OnExitButton);
            return menu;
        }
    }
}
