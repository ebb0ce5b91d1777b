using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VALLATRO.Dungeon;
using VALLATRO.Enemy;
using static Example.Host;

namespace Example
{
    /// <summary>
    /// The dungeon's room prefabs: for each biome a room for every set of two to four door sides, a
    /// start room with exits north and east and an end room with entrances west and south. Doors are
    /// direct children; north and east doors are exits, south and west entrances. Each room has walls
    /// on layer "Walls" along its four sides, outside its doors' triggers, reaching far below the floor so
    /// that shots aimed down at the player's feet end on them too; the start room has two
    /// obstacles on layer "Obstacles": a Dashable one west of the start point and a plain one east of it.
    /// </summary>
    public static class Rooms
    {
        public const float Size = 30f;
        private static readonly Vector2Int[] Sides = { Vector2Int.up, Vector2Int.right, Vector2Int.down, Vector2Int.left };

        /// <summary>Fills the generator's room prefabs; each biome's rooms get the pack of its index, the end room the boss.</summary>
        public static void Fill(DungeonGenerator generator, Action<Transform> endRoom, params SO_EnemyPack[] packs)
        {
            Set(generator, "_startRoomPrefab", Room("StartRoom", RoomType.Start, RoomShape.Curve, RoomBiome.Forest, null, Vector2Int.up, Vector2Int.right));
            Room end = Room("EndRoom", RoomType.Boss, RoomShape.Curve, RoomBiome.Forest, null, Vector2Int.left, Vector2Int.down);
            Engine.Asset(() => { endRoom(end.transform); return end; });
            Set(generator, "_endRoomPrefab", end);
            var shapes = new Dictionary<RoomShape, List<Room>>();
            foreach (RoomBiome biome in new[] { RoomBiome.Forest, RoomBiome.Graveyard })
            {
                SO_EnemyPack pack = packs[(int)biome % packs.Length];
                for (int mask = 0; mask < 16; mask++)
                {
                    Vector2Int[] sides = Sides.Where((_, i) => (mask & (1 << i)) != 0).ToArray();
                    if (sides.Length < 2) continue;
                    RoomShape shape = sides.Length == 4 ? RoomShape.Junction : sides.Length == 3 ? RoomShape.TJunction
                        : sides[0] == -sides[1] ? RoomShape.Corridor : RoomShape.Curve;
                    string name = $"{biome}{shape}_{string.Join("", sides.Select(Letter))}";
                    if (!shapes.ContainsKey(shape)) shapes[shape] = new List<Room>();
                    shapes[shape].Add(Room(name, RoomType.Fighting, shape, biome, pack, sides));
                }
            }
            Set(generator, "_corridors", shapes[RoomShape.Corridor]);
            Set(generator, "_curves", shapes[RoomShape.Curve]);
            Set(generator, "_tJunctions", shapes[RoomShape.TJunction]);
            Set(generator, "_junctions", shapes[RoomShape.Junction]);
        }

        private static string Letter(Vector2Int side) => side == Vector2Int.up ? "N" : side == Vector2Int.right ? "E" : side == Vector2Int.down ? "S" : "W";

        private static Room Room(string name, RoomType type, RoomShape shape, RoomBiome biome, SO_EnemyPack pack, params Vector2Int[] sides) => Engine.Asset(() =>
        {
            var metadata = GameData.Asset<SO_RoomMetadata>(name);
            metadata.RoomName = name;
            metadata.RoomType = type;
            metadata.RoomBiome = biome;
            metadata.EnemyPacks = pack == null ? new SO_EnemyPack[0] : new[] { pack };

            var room = new GameObject(name).AddComponent<Room>();
            Set(room, "_roomMetadata", metadata);
            Set(room, "_roomShape", shape);
            Set(room, "_spawners", new EnemySpawner[0]);
            foreach (Vector2Int side in sides) room.Doors.Add(Door(room, side));
            foreach (Vector2Int side in Sides)
                Block("Wall" + Letter(side), room, "Walls", new Vector3(side.x, 0f, side.y) * (Size / 2f + 1f),
                    side.x != 0 ? new Vector3(1f, 40f, Size + 4f) : new Vector3(Size + 4f, 40f, 1f));
            if (type == RoomType.Start)
            {
                Block("DashableObstacle", room, "Obstacles", new Vector3(-2.5f, 0f, 0f), new Vector3(1f, 2f, 2f)).tag = "Dashable";
                Block("Obstacle", room, "Obstacles", new Vector3(2.5f, 0f, 0f), new Vector3(1f, 2f, 2f));
            }
            if (pack != null)
            {
                var spawner = Make("EnemySpawner", room.transform).AddComponent<EnemySpawner>();
                Set(spawner, "_spawnRadius", 5f);
                Set(spawner, "_innerRadius", 2f);
            }
            return room;
        });

        /// <summary>A solid box at the point of the room, a metre up, on the named layer.</summary>
        private static GameObject Block(string name, Room room, string layer, Vector3 at, Vector3 size)
        {
            GameObject go = Make(name, room.transform, typeof(BoxCollider));
            go.layer = LayerMask.NameToLayer(layer);
            go.transform.localPosition = at;
            go.GetComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
            go.GetComponent<BoxCollider>().size = size;
            return go;
        }

        private static Door Door(Room room, Vector2Int side)
        {
            GameObject go = Make("Door" + Letter(side), room.transform, typeof(BoxCollider));
            go.transform.localPosition = new Vector3(side.x, 0f, side.y) * (Size / 2f - 1f);
            // The door's right axis points out of the room along its side.
            go.transform.localRotation = Quaternion.Euler(0f, -Mathf.Atan2(side.y, side.x) * Mathf.Rad2Deg, 0f);
            go.GetComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
            go.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 4f);
            Make("DoorModel", go.transform, typeof(Animator));
            var door = go.AddComponent<Door>();
            door.DoorType = side == Vector2Int.up || side == Vector2Int.right ? DoorType.Exit : DoorType.Enter;
            return door;
        }
    }
}
