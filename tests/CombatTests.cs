/*
 * These xUnit tests play the "MainLevel" scene through scripts of key presses, waits and animation
 * events handed to Play, then check enemy health, player stats, bars, texts and pooled objects.
 * FightTest sets up each fight: Enter restarts the level with a loadout, Spawn brings a pack in at
 * a point under the start room, and WalkTo and Face turn world positions into Move inputs. Player,
 * Stats and Spawn all look things up in the level that is loaded now, so Enter or Host.Start must
 * come first. Calling Enter again mid-test starts a fresh level for another loadout. Hitboxes and
 * claws open only when the script fires their events, so each hit lands exactly where the script
 * puts it.
 */
using System.Globalization;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VALLATRO;
using VALLATRO.Dungeon;
using VALLATRO.Enemy;
using VALLATRO.Player;
using VALLATRO.Potion;
using Xunit;

namespace Game.Tests
{
    /// <summary>The fights of "MainLevel": the player in the start room, enemies brought in by a spawner.</summary>
    public abstract class FightTest : WorldTest
    {
        /// <summary>
        /// This is looked up again on each access, so after Enter restarts the level it gives the
        /// player found then.
        /// </summary>
        protected static Transform Player => GameObject.FindWithTag("Player").transform;
        protected static PlayerStatsManager Stats => Find<PlayerStatsManager>("Player");

        /// <summary>Starts "MainLevel" with the loadout (weapon, element, ultimate) and lets it generate.</summary>
        protected static void Enter(params string[] loadout)
        {
            Host.Start("MainLevel", loadout);
            // Spawn reads the start room from the DungeonGenerator, so it relies on this wait
            // having passed.
            Play("wait 1");
        }

        /// <summary>Brings the enemies in at the point through an EnemySpawner of the start room, without grace period or spread.</summary>
        protected static EnemyBase[] Spawn(Vector3 at, params EnemyBase[] prefabs)
        {
            // The spawner is parented to the generated start room, and its position is then set in
            // world space to "at".
            Room start = Object.FindObjectOfType<DungeonGenerator>().DungeonLevel.Start.Room;
            var spawner = Host.Make("TestSpawner", start.transform, typeof(EnemySpawner)).GetComponent<EnemySpawner>();
            spawner.transform.position = at;
            // Zeroing these private fields through Host.Set lets the tests place enemies at exact
            // distances, such as 2 or 7 along z.
            foreach (string field in new[] { "_gracePeriodDuration", "_spawnRadius", "_innerRadius" }) Host.Set(spawner, field, 0f);
            spawner.StartEnemySpawning(Enemies.Pack("TestPack", prefabs));
            // A short wait lets the spawner create the pack. Enemies are then collected from under
            // this spawner only, so each call returns its own pack, in hierarchy order.
            Play("wait 0.05");
            return spawner.GetComponentsInChildren<EnemyBase>();
        }

        /// <summary>Walks the player toward the point (Move takes the input before its isometric turn) until he is short of it by the distance.</summary>
        protected static void WalkTo(Vector3 point, float shortBy = 0f)
        {
            // The loop re-measures after every step because one timed press may stop short or
            // overshoot, and it stops once the flat gap, less shortBy, is at most 0.2. For
            // example, a point 6 away with shortBy 1 and MovementSpeed 6 gives left = 5 and a
            // press held for 5 / 6 ≈ 0.83 s.
            for (float left; (left = Flat(point - Player.position).magnitude - shortBy) > 0.2f;)
                Play(Move(point), Inv($"wait {left / Stats.MovementSpeed}"), "release Move", "wait 0.1");
        }

        /// <summary>Turns the player toward the thing: a press of Move faces its way (then he stands again).</summary>
        protected static void Face(Component thing) => Play(Move(thing.transform.position), "release Move", "wait 0.1");

        private static string Move(Vector3 point)
        {
            // The direction is flattened first, so a height difference cannot shorten it, and is
            // then turned −45° about Y. A target straight along +z gives (0, 0, 1), which becomes
            // about (−0.71, 0, 0.71), so the script gets "press Move -0.71 0.71", with x and z as
            // the two stick axes.
            Vector3 input = Quaternion.Euler(0f, -45f, 0f) * Flat(point - Player.position).normalized;
            return Inv($"press Move {input.x} {input.z}");
        }

        private static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

        /// <summary>
        /// Formats the interpolated numbers with the invariant culture, so the script always gets
        /// "." as the decimal separator whatever the machine's culture is.
        /// </summary>
        private static string Inv(System.FormattableString s) => s.ToString(CultureInfo.InvariantCulture);

        /// <summary>One swing of the weapon hitbox, as the attack animation's events turn it on and off.</summary>
        protected const string Swing = "event PlayerModel ActivateWeaponHitbox\nwait 0.05\nevent PlayerModel DeactivateWeaponHitbox";

        /// <summary>One swing of a melee enemy's claws, as its attack animation's events turn them on and off.</summary>
        protected const string Claws = "event MeleeEnemy(Clone)/Model StartAnimationEvent\nwait 0.05\nevent MeleeEnemy(Clone)/Model EndAnimationEvent";

        /// <summary>
        /// Every line is split on '\n' before it reaches WorldTest.Play. This lets a multi-line
        /// constant such as Swing or Claws be passed as one argument next to single lines.
        /// </summary>
        protected static new string Play(params string[] lines) => WorldTest.Play(lines.SelectMany(l => l.Split('\n')).ToArray());

        /// <summary>
        /// Returns the text of every TextMeshProUGUI under the enemy, in hierarchy order. A
        /// destroyed popup drops out of the list, as the ranged test shows.
        /// </summary>
        protected static string[] DamageNumbers(Component enemy) => enemy.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text).ToArray();
    }

    /// <summary>J17-J21: the player's attacks, specials, elements, ultimates, potions, hurt and death.</summary>
    public class CombatTests : FightTest
    {
        [Fact]
        public void TheMeleeComboRisesItsDamageOnlyWhenPressedInTheComboableWindow()
        {
            Enter("Melee", "None", "Fire");
            EnemyBase enemy = Spawn(new Vector3(0f, 0f, 2f), Enemies.Melee())[0];
            // The second Combat press comes without a Comboable event, so it must not start a
            // second attack. The single swing takes the melee enemy from 30 to 20, and the state
            // stays on the first attack.
            Play("press Combat", "event PlayerModel SetAnimationStateToAttacking", Swing, "wait 0.3", "press Combat", "wait 0.3");
            Assert.Equal(20f, enemy.GetCurrentHealth());
            Assert.Equal(new[] { "10!" }, DamageNumbers(enemy));
            // The trailing space tells the first attack apart from BasicAttack2 and BasicAttack3,
            // whose text also begins with "BasicAttack".
            Assert.Contains("state=BasicAttack ", Host.Show("PlayerModel"));

            Play("event PlayerModel SetAnimationStateToComboable", "press Combat", "event PlayerModel SetAnimationStateToAttacking", Swing);
            Assert.Contains("state=BasicAttack2", Host.Show("PlayerModel"));
            // The second combo hit deals 12 against a base of 10, so 20 − 12 = 8.
            Assert.Equal(8f, enemy.GetCurrentHealth());
            Assert.Equal(new[] { "10!", "12!" }, DamageNumbers(enemy));

            Play("wait 0.3", "event PlayerModel SetAnimationStateToComboable", "press Combat", "event PlayerModel SetAnimationStateToAttacking",
                "event PlayerModel ActivateWeaponHitbox3", "wait 0.05");
            Assert.Contains("state=BasicAttack3", Host.Show("PlayerModel"));
            // Here enemy == null means the third hitbox removed the enemy, which had 8 health
            // left.
            Assert.True(enemy == null);
            Play("event PlayerModel DeactivateWeaponHitbox3", "wait 0.3", "event PlayerModel SetAnimationStateToComboable", "press Combat", "event PlayerModel SetAnimationStateToAttacking");
            // After the third attack the combo wraps back to the first. AttackDamage is still 10,
            // so the rising hits never changed the base stat.
            Assert.Contains("state=BasicAttack ", Host.Show("PlayerModel"));
            Assert.Equal(10f, Stats.AttackDamage);
        }

        [Fact]
        public void TheRangedAttacksFirePooledProjectilesThatHitAndReturnToThePool()
        {
            Enter("Range", "None", "Fire");
            EnemyBase enemy = Spawn(new Vector3(0f, 0f, 6f), Enemies.Melee())[0];
            Play("press Combat", "event PlayerModel ActivateRangeBasicAttack_1", "wait 0.1");
            // After 0.1 s the projectile is between 2.5 and 3.5 along z, still on its way to the
            // enemy at 6.
            Assert.InRange(Host.Find("Projectile1(Clone)").transform.position.z, 2.5f, 3.5f);
            Play("wait 0.4");
            // One projectile has hit: 30 − 8 = 22.
            Assert.Equal(22f, enemy.GetCurrentHealth());
            Play("event PlayerModel ActivateRangeBasicAttack_2");
            Assert.Equal(3, Projectiles("Projectile1(Clone)").Count(p => p.activeSelf));
            Play("wait 0.5", "event PlayerModel ActivateRangeBasicAttack_3", "wait 0.5");
            // Three 8-point hits land in all: 30 − 24 = 6.
            Assert.Equal(6f, enemy.GetCurrentHealth());
            Assert.Equal(new[] { "8!", "8!", "8!" }, DamageNumbers(enemy));
            // A number's animation ends in DestroyParent: that popup goes, its owner and the other numbers stay.
            Play("event MeleeEnemy(Clone)/DamageText(Clone)/Text DestroyParent");
            Assert.True(enemy != null);
            Assert.Equal(new[] { "8!", "8!" }, DamageNumbers(enemy));
            // Ten pooled Projectile1 objects still exist, so none was destroyed. All of them, and
            // the Projectile2 ones, are inactive again, back in the pool.
            Assert.Equal(10, Projectiles("Projectile1(Clone)").Length);
            Assert.All(Projectiles("Projectile1(Clone)").Concat(Projectiles("Projectile2(Clone)")), p => Assert.False(p.activeSelf));
        }

        [Fact]
        public void TheSpecialAttacksTeleportAndStrikeOrRaiseAWallOncePerCooldown()
        {
            Enter("Melee", "None", "Fire");
            EnemyBase near = Spawn(new Vector3(0f, 0f, 7f), Enemies.Melee())[0], far = Spawn(new Vector3(0f, 0f, -6f), Enemies.Melee())[0];
            Play("press SpecialAttack", "event PlayerModel SetAnimationStateToChanneling", "event PlayerModel ActivateSpecialAttackHitbox", "wait 0.3",
                "event PlayerModel DeactivateSpecialAttackHitbox", "event PlayerModel SetAnimationStateToFinished", "event PlayerModel SetToIdleState");
            // The special puts the player at z = 5, two short of the near enemy at 7. Only the
            // near enemy is struck (30 − 25 = 5), and the far one behind keeps its 30.
            Assert.Equal(new Vector3(0f, 0f, 5f), Player.position);
            Assert.Equal((5f, 30f), (near.GetCurrentHealth(), far.GetCurrentHealth()));
            // A press right after the special is refused, and the state stays Idle.
            Play("press SpecialAttack", "wait 0.3");
            Assert.Contains("state=Idle", Host.Show("PlayerModel"));
            // Five seconds on, the cooldown has passed and the special starts again.
            Play("wait 5", "press SpecialAttack", "wait 0.1");
            Assert.Contains("state=SpecialAttack_Start_Weapon1", Host.Show("PlayerModel"));

            // Enter restarts the level, now with the ranged weapon, whose special raises a wall.
            Enter("Range", "None", "Fire");
            Play("press SpecialAttack", "event PlayerModel ActivateSpecialAttack2_Wall", "wait 0.3", "event PlayerModel SetAnimationStateToFinished", "event PlayerModel SetToIdleState", "wait 2.5");
            Assert.Contains("active=True position=(0.00, 1.00, 1.00)", Host.Show("SpecialAttack2Wall(Clone)"));
            // The wall is gone about 3.9 s after it was raised, yet the press is still refused.
            // Only after three more seconds is it accepted.
            Play("wait 1", "press SpecialAttack", "wait 0.1");
            Assert.Contains("active=False", Host.Show("SpecialAttack2Wall(Clone)"));
            Assert.Contains("state=Idle", Host.Show("PlayerModel"));
            Play("wait 3", "press SpecialAttack", "wait 0.1");
            Assert.Contains("state=SpecialAttack2", Host.Show("PlayerModel"));
        }

        [Fact]
        public void FireBurnsWaterHealsHitsFillTheUltimateAndAFullBarFiresTheBurstOrThePulse()
        {
            Enter("Melee", "Fire", "Fire");
            // Five enemies stand within one swing's reach. That single swing brings the ultimate
            // value to 50/100.
            EnemyBase[] pack = Spawn(new Vector3(0f, 0f, 2f), Enumerable.Repeat(Enemies.Melee(), 5).ToArray());
            Play(Swing);
            Assert.All(pack, e => Assert.Equal(20f, e.GetCurrentHealth()));
            Assert.Contains("text=\"50/100\"", Host.Show("UltimateValue"));
            Play("wait 3.5");
            // The 3.5 s wait lets the burn take each enemy from 20 to 8, and by then the fire bar
            // reads full.
            Assert.All(pack, e => Assert.Equal(8f, e.GetCurrentHealth()));
            Assert.Equal(1f, Find<Image>("FireUltimateBar").fillAmount);
            Play("press Ultimate", "wait 1");
            // During the burst: damage 10 → 15, speed 6 → 7.2, attack speed 1 → 1.2 and burn
            // duration 3 → 5.
            Assert.Equal((15f, 7.2f, 1.2f, 5f), (Stats.AttackDamage, Stats.MovementSpeed, Stats.AttackSpeed, Stats.BurnDuration));
            Assert.True(Host.Find("fireUltimateVFX").activeSelf);
            Play("wait 4.5");
            // After 5.5 s in all, every stat is back to its base and the fire bar is empty.
            Assert.Equal((10f, 6f, 1f, 3f, 0f), (Stats.AttackDamage, Stats.MovementSpeed, Stats.AttackSpeed, Stats.BurnDuration, Find<Image>("FireUltimateBar").fillAmount));
            Assert.False(Host.Find("fireUltimateVFX").activeSelf);

            // A burn started before the burst keeps its own duration and damage when another starts during it.
            Enter("Melee", "Fire", "Fire");
            // Ten hits, at the rate of 50 for five seen above, fill the bar at once, so the burst
            // can fire straight after the first swing.
            pack = Spawn(new Vector3(0f, 0f, 2f), Enumerable.Repeat(Enemies.Melee(), 10).ToArray());
            // The late enemy stands behind the player at z = −2. Face turns the player toward it
            // so the second swing, made during the burst, starts its burn.
            EnemyBase late = Spawn(new Vector3(0f, 0f, -2f), Enemies.Melee())[0];
            Play(Swing, "press Ultimate");
            Face(late);
            Play(Swing, "wait 3.5");
            // The pack burned before the burst still ends at 8, the same as without a burst.
            Assert.All(pack, e => Assert.Equal(8f, e.GetCurrentHealth()));

            Enter("Melee", "Water", "Water");
            pack = Spawn(new Vector3(0f, 0f, 1.8f), Enumerable.Repeat(Enemies.Melee(), 5).ToArray());
            // With claws taking 10 each as in the last test, 100 − 20 = 80. The water swing then
            // heals the player to 85.
            Play("wait 2", Claws, Claws, Swing);
            Assert.Equal(85f, Stats.CurrentHealth);
            Play(Swing, "press Ultimate", "wait 0.1");
            // The water pulse heals 85 → 92.5 within 0.1 s and to 95 within the next half second,
            // while the whole pack dies.
            Assert.Equal(92.5f, Stats.CurrentHealth);
            Assert.All(pack, e => Assert.Equal(5f, e.GetCurrentHealth()));
            Play("wait 0.5");
            Assert.Equal(95f, Stats.CurrentHealth);
            Assert.All(pack, e => Assert.True(e == null));
            Play("wait 3");
            Assert.Equal(0f, Find<Image>("WaterUltimateBar").fillAmount);
        }

        [Fact]
        public void ABeltPotionIsUsedUpByItsHotbarSlotAndItsEffectLastsItsDuration()
        {
            // Host.Start without a loadout. The potions are put in the hotbar before the first
            // wait.
            Host.Start("MainLevel");
            // Slot index 0 answers to the key HotbarSlot1, and index 2 to HotbarSlot3.
            InventoryHotbar.Instance.SetHotbarSlot(Potion("Potion of Speed"), 0);
            InventoryHotbar.Instance.SetHotbarSlot(Potion("Potion of Strength"), 2);
            Play("wait 1");
            Assert.Contains("sprite=Potion of Speed", Host.Show("HotbarSlot1"));
            Play("press HotbarSlot1", "press HotbarSlot3", "wait 1");
            // Speed 6 → 9 and attack damage 10 → 15, both from their bases.
            Assert.Equal((9f, 15f), (Stats.MovementSpeed, Stats.AttackDamage));
            Assert.False(Find<Image>("HotbarSlot1").enabled);
            Assert.Null(InventoryHotbar.Instance.PotionDataSlots[0]);
            // By 5.6 s speed is back to 6 while strength still holds. Pressing the now empty slot
            // changes nothing.
            Play("wait 4.5", "press HotbarSlot1", "wait 0.1");
            Assert.Equal((6f, 15f), (Stats.MovementSpeed, Stats.AttackDamage));
            Play("wait 5");
            // Strength has ended by 10.6 s.
            Assert.Equal(10f, Stats.AttackDamage);

            // Health heals at once, up to the maximum, and the bar shows it.
            InventoryHotbar.Instance.SetHotbarSlot(Potion("Potion of Health"), 1);
            // Takes the player from 100 to 90 before the health potion.
            Find<PlayerCombatHandler>("Player").ApplyDamage(10f);
            Play("press HotbarSlot2", "wait 0.1");
            Assert.Equal(100f, Stats.CurrentHealth);
            Assert.Contains("text=\"100/100\"", Host.Show("HealthValue"));
        }

        /// <summary>
        /// Looks the item up by its display name and casts it to potion data.
        /// </summary>
        private static SO_PotionData Potion(string name) => (SO_PotionData)GameData.Current.Items.Find(i => i.ItemName == name);

        [Fact]
        public void EnemyHitsLowerHealthAndItsBarUnlessInvulnerableAndAtZeroTheGameIsOver()
        {
            Enter();
            Spawn(new Vector3(0f, 0f, 4f), Enemies.Melee());
            Play("wait 2", Claws);
            // Checked to three decimal places: one claw at 10 of 100 leaves 0.9.
            Assert.Equal(0.9f, Find<Image>("HealthBar").fillAmount, 3);
            Assert.Contains("text=\"90/100\"", Host.Show("HealthValue"));
            // While the player is marked not damagable, a claw leaves health at 90.
            Play("event PlayerModel SetPlayerIsNotDamagable", Claws, "event PlayerModel SetPlayerIsDamagable");
            Assert.Equal(90f, Stats.CurrentHealth);
            // Nine claws at 10 each take the remaining 90 to 0.
            for (int i = 0; i < 9; i++) Play(Claws);
            Assert.Equal(0f, Stats.CurrentHealth);
            Assert.Contains("text=\"You died\"", Host.Show("DeathMessage"));
        }

        /// <summary>
        /// Passing true includes inactive children. Pooled projectiles sit inactive between uses,
        /// so without it the count and activeSelf checks would miss them.
        /// </summary>
        private static GameObject[] Projectiles(string name) => Host.Find("PooledObjects").GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).Where(g => g.name == name).ToArray();
    }
}
