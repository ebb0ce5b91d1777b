/*
 * Builds the tutorial fight. The shared managers come first, then the input and cooldown helpers,
 * a navigation surface baked on the spot, and a fighting room whose metadata holds one pack of two
 * melee enemies. The player starts at the origin, facing a row of objects along z: the dialogue
 * trigger at 2, the spawn trigger at 4 and the spawner at 10. Walking forward therefore crosses
 * the dialogue trigger first. Managers.Build reads GameData.Current, so GameData.Create must
 * already have run.
 */
using Unity.AI.Navigation;
using UnityEngine;
using VALLATRO;
using VALLATRO.Dungeon;
using VALLATRO.Enemy;
using VALLATRO.Player;
using static Example.Host;

namespace Example
{
    /// <summary>
    /// The scene "CutsceneScene": the tutorial room with its opening and closing dialogues, a dialogue
    /// trigger and then a spawn trigger in front of the player, and a spawner with a pack of melee enemies.
    /// </summary>
    public static class CutsceneScene
    {
        public static void Build()
        {
            Managers.Build();
            Make("InputBuffer", null, typeof(InputBuffer));
            Make("CooldownHandler", null, typeof(CooldownHandler));
            var surface = Make("NormalSurface", null, typeof(NavMeshSurface)).GetComponent<NavMeshSurface>();
            // Baked here, before NavMeshManager receives it.
            surface.BuildNavMesh();
            // The manager gets a two-element array, and both slots hold this one surface.
            var navMeshManager = Set(Make("NavMeshManager").AddComponent<NavMeshManager>(), "_navMeshSurfaces", new[] { surface, surface });
            SceneOnly(navMeshManager);

            var metadata = GameData.Asset<SO_RoomMetadata>("TutorialRoom");
            metadata.RoomName = "TutorialRoom";
            metadata.RoomType = RoomType.Fighting;
            metadata.EnemyPacks = new[] { Enemies.Pack("TutorialPack", Enemies.Melee(), Enemies.Melee()) };
            var room = Make("TutorialRoom").AddComponent<TutorialRoom>();
            Set(room, "_roomMetadata", metadata);
            Set(room, "_spawners", new EnemySpawner[0]);
            Set(room, "_startDialogue", GameData.Line("Mentor", "Monsters ahead. Step forward and fight them."));
            Set(room, "_enemiesDefeatedDialogue", GameData.Line("Mentor", "Well fought. Now go home and brew."));
            GameObject spawner = Make("EnemySpawner", room.transform, typeof(EnemySpawner));
            // Ten units ahead of the player, beyond both triggers.
            spawner.transform.position = new Vector3(0f, 0f, 10f);
            Set(spawner.GetComponent<EnemySpawner>(), "_spawnRadius", 3f);
            GameObject talk = Make("DialogueTrigger", room.transform, typeof(BoxCollider), typeof(DialogueTrigger));
            talk.transform.position = new Vector3(0f, 0f, 2f);
            talk.GetComponent<BoxCollider>().isTrigger = true;
            // A 10 × 2 × 1 box centred at z = 2 spans x from -5 to 5 and z from 1.5 to 2.5, a wall
            // across the path. The spawn trigger's box below covers z from 3.5 to 4.5.
            talk.GetComponent<BoxCollider>().size = new Vector3(10f, 2f, 1f);
            Set(talk.GetComponent<DialogueTrigger>(), "_firstLine", GameData.Line("Mentor", "Fresh tracks. Keep your weapon ready."));
            GameObject trigger = Make("EnemySpawnTrigger", room.transform, typeof(BoxCollider), typeof(EnemySpawnTrigger));
            trigger.transform.position = new Vector3(0f, 0f, 4f);
            trigger.GetComponent<BoxCollider>().isTrigger = true;
            trigger.GetComponent<BoxCollider>().size = new Vector3(10f, 2f, 1f);

            // Placed at the origin, behind both triggers.
            GameObject player = PlayerPrefab.Build(Vector3.zero);
            PlayerPrefab.Hotbar(player);
        }
    }
}
