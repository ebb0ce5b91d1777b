using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using VALLATRO;
using VALLATRO.Enemy;
using VALLATRO.Player;
using static Example.Host;

namespace Example
{
    /// <summary>The enemy prefabs and packs of the dungeon, each with its five state assets.</summary>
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

        public static SO_EnemyPack Pack(string name, params EnemyBase[] enemies)
        {
            var pack = GameData.Asset<SO_EnemyPack>(name);
            Set(pack, "_packName", name);
            Set(pack, "_pack", enemies);
            return pack;
        }

        /// <summary>A melee enemy: waits out its spawn, chases, strikes with its hitbox, reacts, dies.</summary>
        public static EnemyBase Melee() => Engine.Asset(() =>
        {
            StatsEnemy stats = Stats("MeleeStats", 30f, 10f, 2f);
            var spawn = GameData.Asset<EnemySpawnWaitTime>("EnemySpawnWaitTime");
            Set(spawn, "waitTime", 1f);
            var chase = GameData.Asset<EnemyChase>("EnemyChase");
            Set(chase, "_enemyPathfindingBehaviour", GameData.Asset<SO_ChasePlayer>("ChasePlayer"));
            EnemyBase enemy = Enemy("MeleeEnemy", stats, spawn, chase, GameData.Asset<BasicMeleeEnemyAttack>("BasicMeleeEnemyAttack"),
                GameData.Asset<EnemyReact>("EnemyReact"), GameData.Asset<EnemyDeathWithoutAnimation>("EnemyDeathWithoutAnimation"));
            GameObject hitbox = Make("AttackHitbox", enemy.transform, typeof(BoxCollider), typeof(AttackEnemy));
            hitbox.GetComponent<BoxCollider>().isTrigger = true;
            hitbox.GetComponent<BoxCollider>().center = new Vector3(0f, 1f, 1f);
            hitbox.GetComponent<BoxCollider>().enabled = false;
            Set(hitbox.GetComponent<AttackEnemy>(), "statsEnemy", stats);
            Set(enemy.gameObject.AddComponent<MeleeAttackParts>(), "attackColliders", new[] { hitbox.GetComponent<BoxCollider>() });
            return enemy;
        });

        /// <summary>The body every enemy shares; the state assets are copied per enemy by its state machine.</summary>
        public static EnemyBase Enemy(string name, StatsEnemy stats, EnemySpawnSOBase spawn, EnemyMoveSOBase move,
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
            var vfx = go.AddComponent<EnemyVFXController>();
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

            var enemy = go.AddComponent<EnemyBase>();
            Set(enemy, "statsEnemy", stats);
            Set(enemy, "enemyStateMachine", machine);
            Set(enemy, "damageIndicator", PlayerPrefab.DamageIndicator(go.transform));
            Set(enemy, "_items", new List<GameObject> { Drop() });
            go.AddComponent<EnemyElementHandler>();
            return enemy;
        }

        /// <summary>The item an enemy drops: picked up into the inventory when the player touches it.</summary>
        private static GameObject Drop()
        {
            GameObject drop = new GameObject("ItemDrop", typeof(SphereCollider));
            drop.GetComponent<SphereCollider>().isTrigger = true;
            SO_ItemData item = GameData.Current.Items.Find(i => i.ItemType.HasFlag(ItemDataType.Ingredient)) ?? GameData.Current.Items[0];
            Set(drop.AddComponent<Item3D>(), "_itemData", item);
            return drop;
        }
    }
}
