/*
 * Loads the dungeon scene through the host and checks the generated level, its door links, the
 * isometric movement, the dash cooldown and the pause menu. The helpers read the generator's
 * DungeonLevel, the object tagged Player and the grid cell of a world position, so the checks can
 * be written in grid coordinates. Each test waits a second after Start before it reads the level
 * or moves the player.
 */
using System.Linq;
using Cinemachine;
using Example;
using UnityEngine;
using UnityEngine.AI;
using VALLATRO;
using VALLATRO.Dungeon;
using VALLATRO.Enemy;
using Xunit;

namespace Game.Tests
{
    /// <summary>J14, J15, J16 and J26: the dungeon scene "MainLevel" played through the host.</summary>
    public class DungeonTests : WorldTest
    {
        /// <summary>
        /// The generator is looked up on every access, so the value always reflects the current
        /// scene.
        /// </summary>
        private static DungeonLevel Level => Object.FindObjectOfType<DungeonGenerator>().DungeonLevel;
        private static Transform Player => GameObject.FindWithTag("Player").transform;
        private static Vector2Int CellOf(Vector3 position) => Level.DungeonGrid.GetGridCoordinatesFromWorldPosition3D(position);

        [Fact]
        public void TheLevelGeneratesFromItsSeedAndPlacesThePlayerAtTheStart()
        {
            Start("MainLevel");
            Play("wait 1");

            DungeonLevel level = Level;
            Assert.True(level.GenerationCompleted);
            // The start room sits at cell (0, 0) and the end room at (9, 9).
            Assert.Equal(Vector2Int.zero, CellOf(level.Start.Room.transform.position));
            Assert.Equal(new Vector2Int(9, 9), CellOf(level.End.Room.transform.position));
            Assert.True(level.Paths.Count >= 10);
            foreach (Path<GridNode> path in level.Paths)
            {
                Assert.Same(level.Start, path[0]);
                Assert.Same(level.End, path[path.Count - 1]);
                // For each consecutive pair the step is the grid offset, for example (0, 1) going
                // up. The earlier room's door in that direction must be an exit, linked to the
                // later room's door facing (0, -1).
                for (int i = 1; i < path.Count; i++)
                {
                    Vector2Int step = path[i].Position - path[i - 1].Position;
                    Door exit = path[i - 1].Room.GetDoorForDirection(step);
                    Assert.Equal(DoorType.Exit, exit.DoorType);
                    Assert.Same(path[i].Room.GetDoorForDirection(-step), exit.ConnectedDoor);
                }
            }
            // A later search from a cell that an earlier path passed starts its path at that cell.
            GridNode passed = level.Paths[0][2];
            // The new search must return the very GridNode object that the earlier path holds at
            // index 2 as its first node.
            Assert.Same(passed, new BiasedAStarAlgorithm(1f, level).FindBiasedAStarPath(passed.Position, level.End.Position, Vector2Int.up, true)[0]);
            // A navmesh point exists within 1 unit of the origin, so the navmesh was built over
            // the level.
            Assert.True(NavMesh.SamplePosition(Vector3.zero, out _, 1f, NavMesh.AllAreas));
            // Only rooms whose squared distance from the start is at most 1 are active: the start
            // room and its four neighbours.
            foreach (GridNode node in level.RoomNodes)
                Assert.Equal((node.Position - Vector2Int.zero).sqrMagnitude <= 1, node.Room.gameObject.activeSelf);

            // The player starts at the origin, the virtual camera follows the player's transform
            // and the dungeon theme is playing.
            Assert.Equal(Vector3.zero, Player.position);
            Assert.Same(Player, Object.FindObjectOfType<CinemachineVirtualCamera>().Follow);
            Assert.Contains("clip=DungeonTheme playing=True", Host.Show("SoundManager"));
        }

        [Fact]
        public void WalkingThroughAnExitWarpsToTheLinkedDoorAndTheRoomOpensWhenItsEnemiesDie()
        {
            Start("MainLevel");
            Play("wait 1");
            Door exit = Level.Start.Room.GetDoorForDirection(Vector2Int.up);
            Assert.True(exit.IsDoorUnlocked);
            Room next = exit.ConnectedDoor.RoomParent;

            // Holding this diagonal input for 2.5 seconds walks the player into the up exit.
            // Ending within 0.01 of the linked door shows a warp, not a walk.
            Play("press Move -0.7071 0.7071", "wait 2.5", "release Move", "wait 1");
            Assert.True(Vector3.Distance(exit.ConnectedDoor.transform.position, Player.position) < 0.01f);
            Assert.True(next.gameObject.activeSelf);
            // The far end room stays inactive after the move.
            Assert.False(Level.End.Room.gameObject.activeSelf);

            Play("wait 2");
            EnemyBase[] enemies = next.GetComponentsInChildren<EnemyBase>();
            Assert.NotEmpty(enemies);
            // While its enemies live, none of the room's exit doors is unlocked.
            Assert.DoesNotContain(next.Doors, d => d.DoorType == DoorType.Exit && d.IsDoorUnlocked);
            // 1000 damage is enough to kill each enemy, and 0.1 seconds later every exit door is
            // unlocked.
            foreach (EnemyBase enemy in enemies) enemy.ApplyDamage(1000f);
            Play("wait 0.1");
            Assert.Empty(next.GetComponentsInChildren<EnemyBase>());
            Assert.All(next.Doors.Where(d => d.DoorType == DoorType.Exit), d => Assert.True(d.IsDoorUnlocked));

            Play("press CheatCodeTPBoss", "wait 1");
            // The cheat input moves the player into the end room's cell, (9, 9).
            Assert.Equal(new Vector2Int(9, 9), CellOf(Player.position));
        }

        [Fact]
        public void MoveWalksIsometricallyAndDashHasACooldown()
        {
            Start("MainLevel");
            // West of the start point: a dash passes through the Dashable obstacle (x -3 to -2), then stops at the wall.
            Play("wait 1", "press Move -0.7071 -0.7071", "release Move", "press Dash", "release Dash", "wait 0.5");
            // Landing between -4.5 and -3.5 means the dash passed the obstacle at -3 to -2 and
            // stopped before the wall.
            Assert.InRange(Player.position.x, -4.5f, -3.5f);
            Assert.Equal(LayerMask.NameToLayer("Obstacles"), Host.Find("DashableObstacle").layer);
            // The later dash ends at x = -15 to two decimal places.
            Play("wait 1", "press Move -0.7071 -0.7071", "wait 1.3", "release Move", "wait 0.2", "press Dash", "release Dash", "wait 0.5");
            Assert.Equal(-15f, Player.position.x, 2);

            Vector3 from = Player.position;
            Play("wait 1", "press Move 1 0", "wait 1", "release Move", "wait 0.2");
            Vector3 walked = Player.position - from;
            // One second of input (1, 0) covers about 6 units along (1, 0, -1), the isometric
            // diagonal, within 1 degree.
            Assert.InRange(walked.magnitude, 5.9f, 6.3f);
            Assert.True(Vector3.Angle(new Vector3(1f, 0f, -1f), walked) < 1f);

            Play("press Dash", "release Dash", "wait 0.5");
            // One dash covers 4 to 5 units along the walk direction.
            Assert.InRange(Vector3.Distance(from + walked, Player.position), 4f, 5f);
            Vector3 dashed = Player.position;
            Play("press Dash", "release Dash", "wait 0.5");
            // A dash pressed right after a dash moves nothing because of the cooldown; after a 1
            // second wait the next one moves again.
            Assert.Equal(dashed, Player.position);
            Play("wait 1", "press Dash", "release Dash", "wait 0.5");
            Assert.InRange(Vector3.Distance(dashed, Player.position), 4f, 5f);
            Assert.True(Vector3.Angle(walked, Player.position - dashed) < 1f);

            // As a special attack ends, a dash waits for the dash's cooldown like every other.
            Play("wait 1", "press Dash", "release Dash", "wait 0.3");
            // The dash just before this point started the cooldown that the dash pressed 0.3
            // seconds later, right after the special attack, must wait on.
            dashed = Player.position;
            Play("press SpecialAttack", "event PlayerModel SetAnimationStateToFinished", "press Dash", "wait 0.1");
            Assert.Equal(dashed, Player.position);
        }

        [Fact]
        public void EscapePausesAndThePauseMenuButtonsWork()
        {
            Start("MainLevel");
            // Escape toggles the pause menu and sets Time.timeScale to 0 on open and 1 on close;
            // Resume closes the menu the same way.
            Play("wait 1", "key Escape");
            Assert.True(Host.Find("PauseMenu").activeInHierarchy);
            Assert.Equal(0f, Time.timeScale);
            Play("key Escape");
            Assert.False(Host.Find("PauseMenu").activeInHierarchy);
            Assert.Equal(1f, Time.timeScale);

            Play("key Escape", "button ResumeButton");
            Assert.False(Host.Find("PauseMenu").activeInHierarchy);
            Assert.Equal(1f, Time.timeScale);

            Play("key Escape", "button ExitButton");
            // Exit only raises the engine's quit flag, so the menu is still open for Home, which
            // loads "HomeSegment".
            Assert.True(Engine.QuitRequested);
            Play("button HomeButton");
            Assert.Equal("HomeSegment", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
