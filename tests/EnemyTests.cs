/*
 * Fights enemies in the dungeon and checks their spawning, chasing, attacks, reactions, deaths and
 * drops. It also covers pooled projectiles, the mini boss, item pick-ups, the camera, fades and
 * sound events. The tests use the inherited Enter (a fighting style and two elements), Spawn,
 * Face, Swing, WalkTo, Stats and Player. Each enemy's animator trigger log shows which animation
 * triggers were set and in what order, and the host's Show text is used to check audio and canvas
 * state.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using VALLATRO;
using VALLATRO.Dungeon;
using VALLATRO.Enemy;
using Xunit;

namespace Game.Tests
{
    /// <summary>J22-J24 and J27: enemies, their projectiles, the mini boss, pick-ups and feedback.</summary>
    public class EnemyTests : FightTest
    {
        /// <summary>
        /// Reads the first Animator under the component, including inactive children, and copies
        /// its recorded trigger names into an array so whole sequences can be compared.
        /// </summary>
        private static string[] Triggers(Component enemy) => enemy.GetComponentInChildren<Animator>(true).triggerLog.ToArray();

        [Fact]
        public void TheRoomsMeleeEnemySpawnsChasesStrikesReactsAndItsDeathDropsAnItemAndOpensTheRoom()
        {
            Enter("Melee", "None", "Fire");
            // Records the first ingredient's quantity before the fight; the kill's drop is
            // expected to add exactly one.
            SO_ItemData dropped = GameData.Current.Items.Find(i => i.ItemType.HasFlag(ItemDataType.Ingredient));
            int had = dropped.ItemQuantity;
            // Walks through the start room's up exit and on into the next room, where the enemy
            // spawns.
            Play("press Move -0.7071 0.7071", "wait 2.5", "release Move", "wait 0.2", "press Move -0.7071 0.7071", "wait 0.5", "release Move");
            EnemyBase enemy;
            while ((enemy = Object.FindObjectOfType<EnemyBase>()) == null) Play("wait 0.1");
            Room room = enemy.GetComponentInParent<Room>();
            Vector3 spawned = enemy.transform.position;
            Play("wait 0.5");
            // For its first half second the enemy stays where it spawned and sets no trigger.
            Assert.Equal(spawned, enemy.transform.position);
            Assert.Empty(Triggers(enemy));
            Play("wait 5");
            // After 5 seconds it stands 1 to 2 units from the player, having set Move and then
            // Attack.
            Assert.InRange(Vector3.Distance(enemy.transform.position, Player.position), 1f, 2f);
            Assert.Equal(new[] { "Move", "Attack" }, Triggers(enemy));

            Face(enemy);
            Play(Swing, "event MeleeEnemy(Clone)/Model EndAnimationEvent", "wait 1");
            // From the React onward the log reads React then Attack: the hit interrupts, then the
            // enemy attacks again. The exits stay locked while it lives.
            Assert.Equal(new[] { "React", "Attack" }, Triggers(enemy).SkipWhile(t => t != "React"));
            Assert.DoesNotContain(room.Doors, d => d.DoorType == DoorType.Exit && d.IsDoorUnlocked);
            Play(Swing, "wait 0.1", Swing, "wait 0.1");
            // Unity's overloaded == makes a destroyed object compare equal to null.
            Assert.True(enemy == null);
            Item3D drop = Object.FindObjectOfType<Item3D>();
            if (drop != null) WalkTo(drop.transform.position);
            // The quantity check runs even when no drop exists, so the test passes only if the
            // kill left an Item3D for WalkTo to pick up.
            Assert.Equal(had + 1, dropped.ItemQuantity);
            Assert.All(room.Doors.Where(d => d.DoorType == DoorType.Exit), d => Assert.True(d.IsDoorUnlocked));
        }

        [Fact]
        public void RangedEnemiesKeepTheirDistanceAndFireBurstsAndChargersChargeAreKnockedBackAndDieWithTheirAnimation()
        {
            Enter("Range", "None", "Fire");
            EnemyBase near = Spawn(new Vector3(0f, 0f, 5f), Enemies.Ranged(ScriptableObjectObjectPool.Instance))[0];
            EnemyBase far = Spawn(new Vector3(8f, 0f, -18f), Enemies.Ranged(ScriptableObjectObjectPool.Instance))[0];
            Play("wait 4");
            // After 4 seconds the near enemy has backed off to about 10 units and the far one has
            // closed to about 15.
            Assert.InRange(Vector3.Distance(near.transform.position, Player.position), 10f, 10.5f);
            Assert.InRange(Vector3.Distance(far.transform.position, Player.position), 14.5f, 15f);
            // A burst is three Attack triggers between two Moves.
            Assert.Equal(new[] { "Move", "Attack", "Attack", "Attack", "Move" }, Triggers(near));
            Play("press Combat", "event PlayerModel ActivateRangeBasicAttack_1", "wait 0.6");
            // Health reads 70 after the enemy's shots. The player's ranged shot leaves the near
            // enemy at 12 health with React as its last trigger, and 0.5 seconds later it attacks
            // again.
            Assert.Equal(70f, Stats.CurrentHealth);
            Assert.Equal((12f, "React"), (near.GetCurrentHealth(), Triggers(near).Last()));
            Play("wait 0.5");
            Assert.Equal("Attack", Triggers(near).Last());

            Enter("Melee", "None", "Fire");
            EnemyBase charger = Spawn(new Vector3(0f, 0f, 4.5f), Enemies.Charger())[0];
            Play("wait 2.6");
            // After 2.6 seconds the charger is still at z = 4.5 with Attack as its last trigger.
            Assert.Equal((4.5f, "Attack"), (charger.transform.position.z, Triggers(charger).Last()));
            // One charge is a start event, 0.4 seconds, the end event and a 0.6-second wait,
            // written as newline-separated commands.
            const string charge = "event ChargerEnemy(Clone)/Model StartAnimationEvent\nwait 0.4\nevent ChargerEnemy(Clone)/Model EndAnimationEvent\nwait 0.6";
            Play(charge);
            // The first charge carries the charger 1 to 2 units closer in z, and after the second
            // charge the player's health reads 85.
            Assert.InRange(charger.transform.position.z, 2.5f, 3.5f);
            Play(charge);
            Assert.Equal(85f, Stats.CurrentHealth);
            float z = charger.transform.position.z;
            Play(Swing, "wait 0.3");
            Assert.Equal("React", Triggers(charger).Last());
            // The hit knocks the charger back more than 0.5 along z.
            Assert.True(charger.transform.position.z > z + 0.5f);
            Play(Swing, "wait 0.1");
            Assert.Equal("Death", Triggers(charger).Last());
            Play("event ChargerEnemy(Clone)/Model EndAnimationEvent");
            // The second hit sets Death. Its animation end event shows DespawnVFX, and 0.6 seconds
            // later the charger is destroyed.
            Assert.True(Host.Find("DespawnVFX").activeInHierarchy);
            Play("wait 0.6");
            Assert.True(charger == null);
        }

        [Fact]
        public void PooledShotsFlyHurtThePlayerAndEndAndTheSplitUpShotBurstsIntoARing()
        {
            Enter();
            ScriptableObjectObjectPool pool = ScriptableObjectObjectPool.Instance;
            // Glow faces the player from z = 6, Split sits 2 units away and Basic, with the
            // identity rotation, points along +z.
            pool.SpawnFromPool("Glow", new Vector3(0f, 1f, 6f), Quaternion.LookRotation(Vector3.back));
            GameObject glow = Host.Find("GlowShot(Clone)");
            pool.SpawnFromPool("Split", new Vector3(0f, 1f, 2f), Quaternion.identity);
            pool.SpawnFromPool("Basic", new Vector3(0f, 1f, 12f), Quaternion.identity);
            Play("wait 0.5");
            // Within 0.5 seconds no Basic shot is left active, health has dropped to 95, and the
            // glow shot's first child is off while its second is on.
            Assert.Equal(0, Active("Shot(Clone)"));
            Assert.Equal(95f, Stats.CurrentHealth);
            Assert.Equal((false, true), (glow.transform.GetChild(0).gameObject.activeSelf, glow.transform.GetChild(1).gameObject.activeSelf));
            Play("wait 0.6");
            Assert.False(glow.activeSelf);
            // The split shot has gone and left a ring of 12 TimedShots.
            Assert.Equal((0, 12), (Active("SplitShot(Clone)"), Active("TimedShot(Clone)")));
            Play("wait 1.2");
            // One ring shot hits (health 90, 11 left in flight), and the rest end within 2 more
            // seconds.
            Assert.Equal((90f, 11), (Stats.CurrentHealth, Active("TimedShot(Clone)")));
            Play("wait 2");
            Assert.Equal(0, Active("TimedShot(Clone)"));

            // The boss head's attack of four split shots keeps its 48 ring shots in flight; a later ring of reused shots has 12 directions.
            for (int i = 0; i < 4; i++) pool.SpawnFromPool("Split", new Vector3(3f * i - 4.5f, 1f, -10f), Quaternion.LookRotation(Vector3.back));
            // Four split shots at 12 ring shots each give 48 active together.
            Play("wait 1.1");
            Assert.Equal(48, Active("TimedShot(Clone)"));
            Play("wait 3.5");
            pool.SpawnFromPool("Split", new Vector3(0f, 1f, -10f), Quaternion.LookRotation(Vector3.back));
            Play("wait 1.1");
            // Each forward vector is scaled by 10 and rounded, for example (0.866, 0.5) becomes
            // (9, 5). Twelve distinct pairs therefore mean twelve separate ring directions.
            Assert.Equal(12, Engine.SceneObjects().Where(g => g.name == "TimedShot(Clone)" && g.activeInHierarchy)
                .Select(g => (Mathf.RoundToInt(g.transform.forward.x * 10f), Mathf.RoundToInt(g.transform.forward.z * 10f))).Distinct().Count());
        }

        [Fact]
        public void TheMiniBossShowsAtItsTriggerSharesOneHealthBarLosesItsHandsAtTheThresholdAndDies()
        {
            Enter("Melee", "None", "Fire");
            // After the boss cheat the arena stays hidden until the player walks to a point 1.5
            // units west of the end room's centre.
            Play("press CheatCodeTPBoss", "wait 1");
            Assert.False(Host.Find("MiniBossArena").activeSelf);
            WalkTo(Object.FindObjectOfType<DungeonGenerator>().DungeonLevel.End.Room.transform.position + new Vector3(-1.5f, 0f, 0f));
            Assert.True(Host.Find("MiniBossArena").activeSelf);
            // The boss theme starts, at full volume, once the dungeon theme has faded out.
            AudioSource music = Find<AudioSource>("SoundManager");
            // Right at the trigger the dungeon theme is still current, below half volume.
            Assert.Equal(("DungeonTheme", true), (music.clip.name, music.volume < 0.5f));
            Transform hand = Host.Find("LeftHand").transform, head = Host.Find("MiniBossHead").transform;
            Vector3 post = hand.position, headStart = head.position;
            Play("wait 2.5");
            // After 2.5 seconds the hand has set Spawn and then Detach; after its end event it
            // leaves its post by more than 1 unit.
            Assert.Equal(new[] { "Spawn", "Detach" }, Triggers(hand));
            Play("event LeftHand/Model EndAnimationEvent", "wait 1");
            Assert.True(Vector3.Distance(hand.position, post) > 1f);
            Assert.Equal(("BossTheme", true, 1f), (music.clip.name, music.isPlaying, music.volume));
            Play("wait 3");
            // Three seconds later the hand is back within 1 unit with Attach, and the head has
            // moved.
            Assert.Equal((true, "Attach"), (Vector3.Distance(hand.position, post) < 1f, Triggers(hand).Last()));
            Assert.True(Vector3.Distance(head.position, headStart) > 1f);

            MiniBoss body = Find<MiniBoss>("MiniBossBody");
            Image bar = Find<Image>("MiniBossHealthBar");
            Face(hand);
            Play(Swing);
            // 50/60 means one hit on a hand takes 10 off a bar that totals 60.
            Assert.Equal(50f / 60f, bar.fillAmount, 3);
            Face(body);
            Play(Swing, "wait 0.1", Swing);
            // Two body hits bring the bar to 0.5, or 30 of 60, and at that point both hands are
            // destroyed.
            Assert.Equal((0.5f, null, null), (bar.fillAmount, Host.Find("LeftHand"), Host.Find("RightHand")));

            // The second phase starts once; the body then chases and, in reach after its cooldown, holds its attack for its delay.
            Play(Swing, "wait 2");
            // After the next hit only one Spawn appears, so the second phase starts once; the
            // extra Move after 0.6 seconds is the chase.
            Assert.Equal(new[] { "Spawn", "Move" }, Triggers(body));
            Play("wait 0.6");
            Assert.Equal(new[] { "Spawn", "Move", "Move" }, Triggers(body));
            Play(Swing, "wait 0.1", Swing);
            Assert.True(body == null);
            // Two more hits destroy the body, and the head goes with it.
            Assert.Null(Host.Find("MiniBossHead"));
        }

        [Fact]
        public void ItemsArePickedUpTheCameraFollowsAndFadesAndTheSoundHandlersPlay()
        {
            Enter();
            SO_ItemData item = GameData.Current.Items.Find(i => i.ItemType.HasFlag(ItemDataType.Ingredient));
            int had = item.ItemQuantity;
            // The drop is placed at (4, 0.5, 4); picking it up adds one ingredient and destroys
            // it.
            GameObject drop = Enemies.Drop();
            drop.transform.position = new Vector3(4f, 0.5f, 4f);
            Transform camera = Host.Find("Main Camera").transform;
            Vector3 offset = camera.position - Player.position;
            WalkTo(drop.transform.position);
            Assert.Equal((had + 1, true), (item.ItemQuantity, drop == null));
            Play("wait 1");
            // A second after the walk the camera keeps its starting offset from the player to
            // within 0.05.
            Assert.True(Vector3.Distance(Player.position + offset, camera.position) < 0.05f);

            Spawn(new Vector3(0f, 0f, -6f), Enemies.Melee());
            // Fires the two sound events directly, then reads each model's audio state from the
            // host's text.
            Play("event PlayerModel PlayFootStepSound", "event MeleeEnemy(Clone)/Model PlayAttackSound");
            Assert.Contains("clip=grassFS1 playing=True", Host.Show("PlayerModel"));
            Assert.Contains("clip=MeleeEnemyAttack playing=True", Host.Show("MeleeEnemy(Clone)"));
            Play("press CheatCodeTPBoss", "wait 0.6");
            // 0.6 seconds after the teleport the fade canvas is fully opaque, and a second later
            // it is clear.
            Assert.Contains("groupAlpha=1", Host.Show("FadeCanvas"));
            Play("wait 1");
            Assert.Contains("groupAlpha=0", Host.Show("FadeCanvas"));
        }

        /// <summary>
        /// Counts active scene objects with exactly this name, so "Shot(Clone)" does not match
        /// "GlowShot(Clone)" or "TimedShot(Clone)".
        /// </summary>
        private static int Active(string name) => Engine.SceneObjects().Count(g => g.name == name && g.activeInHierarchy);
    }
}
