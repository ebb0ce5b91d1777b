using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.VFX;
using VALLATRO;
using VALLATRO.Enemy;
using VALLATRO.Player;
using static Example.Host;

namespace Example
{
    /// <summary>
    /// The enemy prefabs and packs of the dungeon, each with its five state assets, and the pool of
    /// their projectiles.
    /// </summary>
    public static class Enemies
    {
        public static StatsEnemy Stats(string name, float health, float damage, float range)
        {
            var stats = GameData.Asset<StatsEnemy>(name);
            Set(stats, "maxHealth", health);
            Set(stats, "attackDamage", damage);
            Set(stats, "attackSpeed", 1.5f);
            Set(stats, "attackRange", range);
            Set(stats, "rotationSpeed", 10f);
            Set(stats, "knockBack", 200f);
            Set(stats, "transitionTimeDelay", 0.5f);
            return stats;
        }

        /// <summary>Sets more serialized fields of the asset, e.g. the charge or ranged values of enemy stats.</summary>
        public static T With<T>(this T asset, params (string field, object value)[] values) where T : ScriptableObject
        {
            foreach (var (field, value) in values) Set(asset, field, value);
            return asset;
        }

        public static SO_EnemyPack Pack(string name, params EnemyBase[] enemies)
        {
            var pack = GameData.Asset<SO_EnemyPack>(name);
            Set(pack, "_packName", name);
            Set(pack, "_pack", enemies);
            return pack;
        }

        public static T State<T>(params (string field, object value)[] values) where T : ScriptableObject
            => GameData.Asset<T>(typeof(T).Name).With(values);

        /// <summary>A move state that walks with the chase-the-player pathfinding asset.</summary>
        public static T Walker<T>(string field = "enemyPathfindingBehaviour") where T : EnemyMoveSOBase
            => State<T>((field, GameData.Asset<SO_ChasePlayer>("ChasePlayer")));

        private static EnemySpawnWaitTime Wait() => State<EnemySpawnWaitTime>(("waitTime", 1f));

        /// <summary>A melee enemy: waits out its spawn, chases, swings both claws as one hit, reacts, dies at once.</summary>
        public static EnemyBase Melee() => Engine.Asset(() =>
        {
            StatsEnemy stats = Stats("MeleeStats", 30f, 10f, 2f);
            EnemyBase enemy = Enemy("MeleeEnemy", stats, Wait(), Walker<EnemyChase>("_enemyPathfindingBehaviour"),
                State<BasicMeleeEnemyAttack>(), State<EnemyReact>(), State<EnemyDeathWithoutAnimation>());
            var claws = Hitboxes<AttackEnemyMultiParts>(enemy.gameObject, stats, -0.4f, 0.4f);
            foreach (var claw in claws) Set(claw, "otherAttackParts", claws);
            return enemy;
        });

        /// <summary>A charger: stands its cooldown, charges at the player, is knocked back when hit, dies with its animation.</summary>
        public static EnemyBase Charger() => Engine.Asset(() =>
        {
            StatsEnemy stats = Stats("ChargerStats", 20f, 15f, 6f).With(("chargeDuration", 0.6f), ("chargeSpeed", 500f),
                ("timeBetweenConsecutiveCharges", 0.4f), ("consecutiveChargesAmount", 2f));
            EnemyBase enemy = Enemy("ChargerEnemy", stats, Wait(), State<StandstillCooldown>(), State<MultipleCharges>(),
                State<EnemyReactKnockBack>(), State<EnemyDeath>());
            var horn = Hitboxes<AttackEnemyWithVFX>(enemy.gameObject, stats, 0f)[0];
            Set(horn, "impactVFX", Make("ImpactEffect", horn.transform, typeof(VisualEffect)).GetComponent<VisualEffect>());
            return enemy;
        });

        /// <summary>A ranged enemy: keeps its distance, fires bursts from the projectile pool, reacts for a moment, dies with its animation.</summary>
        public static EnemyBase Ranged(ScriptableObjectObjectPool pool) => Engine.Asset(() =>
        {
            StatsEnemy stats = Stats("RangedStats", 20f, 5f, 12f).With(("runFromPlayerRange", 15f), ("burstSize", 3),
                ("timeBetweenBurstShoots", 0.3f), ("projectileType", "Basic"));
            EnemyBase enemy = Enemy("RangedEnemy", stats, Wait(), Walker<EnemyKeepDistancePlayer>(),
                State<RangedAttackState>(("scriptableObjectObjectPool", pool)), State<EnemyReactWithoutAnimation>(("reactDuration", 0.5f)),
                State<EnemyDeathWithoutVFX>());
            Muzzles(enemy.gameObject, 0f);
            return enemy;
        });

        /// <summary>Spawn points in front of the body, listed in RangedAttacksSpawnPoints.</summary>
        public static Transform[] Muzzles(GameObject body, params float[] sides)
        {
            Transform[] points = Array.ConvertAll(sides, x => Make("Muzzle", body.transform).transform);
            for (int i = 0; i < sides.Length; i++) points[i].localPosition = new Vector3(sides[i], 1f, 0.8f);
            Set(body.AddComponent<RangedAttacksSpawnPoints>(), "spawnPoints", points);
            return points;
        }

        /// <summary>Trigger hitboxes in front of the body, off until an attack turns them on, listed in MeleeAttackParts.</summary>
        public static T[] Hitboxes<T>(GameObject body, StatsEnemy stats, params float[] sides) where T : MonoBehaviour
        {
            var boxes = new BoxCollider[sides.Length];
            var hits = new T[sides.Length];
            for (int i = 0; i < sides.Length; i++)
            {
                boxes[i] = Make("AttackHitbox", body.transform, typeof(BoxCollider), typeof(T)).GetComponent<BoxCollider>();
                boxes[i].isTrigger = true;
                boxes[i].center = new Vector3(sides[i], 1f, 1.2f);
                boxes[i].size = new Vector3(1f, 2f, 2f);
                boxes[i].enabled = false;
                hits[i] = Set(boxes[i].GetComponent<T>(), "statsEnemy", stats);
            }
            Set(body.AddComponent<MeleeAttackParts>(), "attackColliders", boxes);
            return hits;
        }

        /// <summary>A regular enemy: the shared body with EnemyBase, its damage numbers and the item it drops.</summary>
        public static EnemyBase Enemy(string name, StatsEnemy stats, EnemySpawnSOBase spawn, EnemyMoveSOBase move,
            EnemyAttackSOBase attack, EnemyReactSOBase react, EnemyDeathSOBase death)
        {
            EnemyStateMachine machine = Body(name, stats, spawn, move, attack, react, death);
            var enemy = machine.gameObject.AddComponent<EnemyBase>();
            Set(enemy, "statsEnemy", stats);
            Set(enemy, "enemyStateMachine", machine);
            Set(enemy, "damageIndicator", PlayerPrefab.DamageIndicator(machine.transform));
            Set(enemy, "_items", new List<GameObject> { Drop() });
            return enemy;
        }

        /// <summary>
        /// The body every enemy and boss part shares; the state assets are copied per enemy by its state machine. Its
        /// Model holds the Animator with the scripts its events call: the VFX and sound events, and the relay to the state machine.
        /// </summary>
        public static EnemyStateMachine Body(string name, StatsEnemy stats, EnemySpawnSOBase spawn, EnemyMoveSOBase move,
            EnemyAttackSOBase attack, EnemyReactSOBase react, EnemyDeathSOBase death)
        {
            GameObject go = new GameObject(name, typeof(CapsuleCollider), typeof(Rigidbody), typeof(NavMeshAgent), typeof(AudioSource));
            go.tag = "Enemy";
            go.GetComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
            go.GetComponent<Rigidbody>().drag = 5f;
            go.GetComponent<NavMeshAgent>().speed = 3.5f;
            go.GetComponent<NavMeshAgent>().stoppingDistance = 1f;
            Animator animator = Make("Model", go.transform, typeof(Animator)).GetComponent<Animator>();

            var sound = go.AddComponent<EnemySoundHandler>();
            Set(sound, "_attackSound", new AudioClip(name + "Attack", 0.5f));
            Set(sound, "_deathSound", new AudioClip(name + "Death", 0.5f));
            Set(sound, "_hitSound", new AudioClip(name + "Hit", 0.3f));
            var vfx = animator.gameObject.AddComponent<EnemyVFXController>();
            Set(vfx, "aliveVFX", Make("AliveVFX", go.transform));
            Set(vfx, "impactVFX", Make("ImpactVFX", go.transform));
            Set(vfx, "despawnVFX", Make("DespawnVFX", go.transform));
            vfx.DisableDespawnVFX();
            Set(vfx, "_enemySoundHandler", sound);

            var machine = go.AddComponent<EnemyStateMachine>();
            Set(machine, "statsEnemy", stats);
            Set(machine, "enemyAnimator", animator);
            Set(machine, "enemyVFXController", vfx);
            Set(machine, "enemySpawnSoBase", spawn);
            Set(machine, "enemyMoveSoBase", move);
            Set(machine, "enemyAttackSoBase", attack);
            Set(machine, "enemyReactSoBase", react);
            Set(machine, "enemyDeathSoBase", death);
            go.AddComponent<EnemyElementHandler>();
            Set(animator.gameObject.AddComponent<MiniBossAnimationevent>(), "enemyStateMachine", machine);
            return machine;
        }

        /// <summary>The item an enemy drops: picked up into the inventory when the player touches it.</summary>
        public static GameObject Drop()
        {
            GameObject drop = new GameObject("ItemDrop", typeof(SphereCollider));
            drop.GetComponent<SphereCollider>().isTrigger = true;
            SO_ItemData item = GameData.Current.Items.Find(i => i.ItemType.HasFlag(ItemDataType.Ingredient)) ?? GameData.Current.Items[0];
            Set(drop.AddComponent<Item3D>(), "_itemData", item);
            return drop;
        }

        /// <summary>
        /// The enemies' projectile pool (StartObjectPool fills it): plain shots, shots with an impact effect,
        /// shots with a timed life, and shots that split up into a ring of timed ones. Each hurts the player.
        /// Each pool holds what its shooters fire before those shots end (a wall, the player, their life): a
        /// ranged enemy's bursts, the boss head's volleys, its attack of four split shots and their 48 ring shots.
        /// </summary>
        public static ScriptableObjectObjectPool ProjectilePool() => Engine.Asset(() =>
        {
            var pool = GameData.Asset<ScriptableObjectObjectPool>("EnemyProjectilePool");
            StatsEnemy stats = Stats("ShotStats", 1f, 5f, 0f);
            GameObject glow = Shot("GlowShot", stats, typeof(BasicProjectileVFX));
            Set(glow.GetComponent<BasicProjectileVFX>(), "normalVFX", Make("NormalVFX", glow.transform));
            GameObject impact = Make("ImpactVFX", glow.transform);
            impact.SetActive(false);
            Set(glow.GetComponent<BasicProjectileVFX>(), "impactVFX", impact);
            GameObject split = Shot("SplitShot", stats, typeof(SplitUpProjectile));
            Set(split.GetComponent<SplitUpProjectile>(), "scriptableObjectObjectPool", pool);
            Set(split.GetComponent<SplitUpProjectile>(), "projectileType", "Timed");
            var pools = new List<ScriptableObjectObjectPool.Pool>();
            foreach (var (tag, prefab, size) in new[] { ("Basic", Shot("Shot", stats, typeof(BasicProjectile)), 10), ("Glow", glow, 6),
                         ("Timed", Shot("TimedShot", stats, typeof(ProjectileWithTimedLife)), 48), ("Split", split, 4) })
                pools.Add(new ScriptableObjectObjectPool.Pool { Tag = tag, Prefab = prefab, Size = size });
            return Set(pool, "pools", pools);
        });

        private static GameObject Shot(string name, StatsEnemy stats, Type flight)
        {
            GameObject shot = new GameObject(name, typeof(SphereCollider), typeof(Rigidbody), typeof(AttackEnemy), flight);
            shot.GetComponent<SphereCollider>().isTrigger = true;
            shot.GetComponent<SphereCollider>().radius = 0.3f;
            Set(shot.GetComponent<AttackEnemy>(), "statsEnemy", stats);
            return shot;
        }
    }
}
