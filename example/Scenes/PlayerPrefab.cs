/*
 * Builds the player object and its HUD in code. Build creates one Player object with a collider, a
 * kinematic Rigidbody, a NavMeshAgent and PlayerInput, then adds the gameplay components, child
 * trigger colliders, projectile spawners, an ObjectPool, VFX children and a separate PlayerHUD
 * canvas. It wires all of these together by field name. Most components hold several of the
 * others, and the PlayerStatsManager goes to nearly all of them, so each one is created before it
 * is handed out. Hotbar depends on Build having run, because it finds PlayerHUD by name and binds
 * to the player's PlayerInput.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.VFX;
using VALLATRO;
using VALLATRO.Player;
using VALLATRO.Potion;
using static Example.Host;

namespace Example
{
    /// <summary>
    /// The player of the dungeon scenes with every part its scripts reach, its Input System actions
    /// wired as the scene wires their events, and its HUD. Weapon, element and ultimate come from the
    /// PlayerStats asset.
    /// </summary>
    public static class PlayerPrefab
    {
        public static GameObject Build(Vector3 position)
        {
            // PooledObjects is a root object, not a child of the player; the ObjectPool gets it as
            // the parent for its pooled objects.
            GameObject pooled = Make("PooledObjects");
            GameObject player = Make("Player", null, typeof(CapsuleCollider), typeof(Rigidbody), typeof(NavMeshAgent), typeof(PlayerInput));
            player.tag = "Player";
            player.transform.position = position;
            var capsule = player.GetComponent<CapsuleCollider>();
            // The capsule reaches a little into the floor, so a ray along the floor (an enemy's sight from its
            // feet) meets it.
            capsule.center = new Vector3(0f, 0.9f, 0f);
            capsule.radius = 0.5f;
            // With a centre at 0.9 and a height of 2, the capsule spans y -0.1 to 1.9 from the
            // player's origin.
            capsule.height = 2f;
            // Kinematic, so gravity and collisions never push the body.
            player.GetComponent<Rigidbody>().isKinematic = true;
            player.GetComponent<NavMeshAgent>().speed = 6f;

            // Set returns the component it filled, so stats is the PlayerStatsManager that most
            // components below receive.
            var stats = Set(player.AddComponent<PlayerStatsManager>(), "_playerStats", GameData.Current.PlayerStats);
            var movement = player.AddComponent<PlayerMovement>();
            var combat = player.AddComponent<PlayerCombatHandler>();
            var actions = player.AddComponent<PlayerActionHandler>();
            var input = player.AddComponent<PlayerActionInputHandler>();
            Set(player.AddComponent<EffectHandler>(), "_playerStatsManager", stats);

            GameObject model = Make("PlayerModel", player.transform, typeof(Animator), typeof(AudioSource));
            var animator = model.GetComponent<Animator>();
            var sound = model.AddComponent<PlayerSoundHandler>();
            foreach (string field in new[] { "_grassFS", "_stoneFS", "_gravelFS" })
                Set(sound, field, new List<AudioClip> { new AudioClip(field.TrimStart('_') + "1", 0.3f) });

            var weapon = Trigger<BoxCollider>("WeaponHitbox", player, typeof(ApplyDamage));
            // The centre at z 1.5 and depth of 2 put the weapon box from 0.5 to 2.5 units in front
            // of the player.
            weapon.center = new Vector3(0f, 1f, 1.5f);
            weapon.size = new Vector3(1.5f, 2f, 2f);
            var special = Trigger<SphereCollider>("SpecialAttackArea", player, typeof(ApplySpecialAttackDamage));
            special.radius = 4f;
            var attack3 = Trigger<SphereCollider>("BasicAttack3Area", player, typeof(ApplyDamage));
            attack3.radius = 2.5f;
            var water = Trigger<SphereCollider>("WaterUltimateArea", player, typeof(WaterUltimateTrigger));
            Set(water.GetComponent<WaterUltimateTrigger>(), "_playerStatsManager", stats);
            // This must run after all the trigger children exist. It reaches both ApplyDamage
            // owners, WeaponHitbox and BasicAttack3Area, and includeInactive also covers inactive
            // children.
            foreach (var damage in player.GetComponentsInChildren<ApplyDamage>(true)) Set(damage, "_playerCombatHandler", combat);
            Set(special.GetComponent<ApplySpecialAttackDamage>(), "_playerCombatHandler", combat);
            Set(player.AddComponent<WaterUltimateHandler>(), "_waterUltimateCollider", water);
            Set(player.AddComponent<SpecialAttack1Handler>(), "_specialAttack1Collider", special);

            // The handler is added inside this Set call and fetched again on the next line to fill
            // its other fields.
            Set(model.AddComponent<AnimationEventHandler>(), "_playerActionHandler", actions);
            var events = model.GetComponent<AnimationEventHandler>();
            Set(events, "_attackCollider", weapon);
            Set(events, "_specialAttackCollider", special);
            Set(events, "_basicAttack3Collider", attack3);
            Set(events, "_playerSoundHandler", sound);

            GameObject spawner1 = Make("ProjectileSpawner1", player.transform);
            spawner1.transform.localPosition = new Vector3(0f, 1f, 1f);
            var spawners3 = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                spawners3[i] = Make("ProjectileSpawner3_" + i, player.transform);
                // For i = 0, 1, 2, x is -1, 0, 1 and the yaw is -20°, 0°, 20°, which gives three
                // spawners fanned out ahead of the player.
                spawners3[i].transform.localPosition = new Vector3(i - 1, 1f, 1f);
                spawners3[i].transform.localRotation = Quaternion.Euler(0f, (i - 1) * 20f, 0f);
            }
            var pool = Make("ObjectPool", player.transform).AddComponent<ObjectPool>();
            // The pool gets two projectile templates with speeds of 20 and 25, held 10 and 5 at a
            // time.
            Set(pool, "_projectile_1", Projectile("Projectile1", 20f));
            Set(pool, "_projectile_2", Projectile("Projectile2", 25f));
            Set(pool, "_specialAttack2_Wall", Wall());
            Set(pool, "_projectile_1_amount", 10);
            Set(pool, "_projectile_2_amount", 5);
            Set(pool, "_parentObjectForPooledObjects", pooled);

            var vfx = player.AddComponent<VFXHandler>();
            SceneOnly(combat, actions, vfx, player.GetComponent<WaterUltimateHandler>(), player.GetComponent<SpecialAttack1Handler>());
            Set(vfx, "_playerStatsManager", stats);
            // Each VFX object is named after its field without the leading underscore; for
            // example, "_fireUltimateVFX" becomes "fireUltimateVFX". These five are plain
            // GameObjects.
            foreach (string field in new[] { "_movespeedBuffVFX_leftLeg", "_movespeedBuffVFX_rightLeg", "_fireUltimateVFX", "_basicAttack1VFX", "_basicAttack2VFX" })
                Set(vfx, field, Make(field.TrimStart('_'), player.transform));
            // These five carry a VisualEffect, and the field receives that component rather than
            // its GameObject.
            foreach (string field in new[] { "_WaterUltimateVFX", "_specialAttack1_StartVFX", "_specialAttack1_EndVFX", "_dashVFX", "_basicAttack3VFX" })
                Set(vfx, field, Make(field.TrimStart('_'), player.transform, typeof(VisualEffect)).GetComponent<VisualEffect>());

            Set(movement, "_collider", capsule);
            Set(movement, "_rigidBody", player.GetComponent<Rigidbody>());
            Set(movement, "_transform", player.transform);
            Set(movement, "_playerStatsManager", stats);
            Set(movement, "_navMeshAgent", player.GetComponent<NavMeshAgent>());
            // GetMask returns an int for the Default, Walls and Obstacles layers combined; the
            // cast makes the value a LayerMask to match the field.
            Set(movement, "_dashMask", (LayerMask)LayerMask.GetMask("Default", "Walls", "Obstacles"));

            Set(actions, "_weaponCollider", weapon);
            Set(actions, "_playerMovement", movement);
            Set(actions, "_playeranimator", animator);
            Set(actions, "_playerCombatHandler", combat);
            Set(actions, "_playerStatsManager", stats);
            Set(actions, "_animatorControllers", new[] { new RuntimeAnimatorController("MeleeController"), new RuntimeAnimatorController("RangeController") });

            // The HUD is its own root canvas, not a child of the player; Hotbar later finds it by
            // this name.
            GameObject hud = Make("PlayerHUD", null, typeof(Canvas));
            Set(combat, "_healthBar", Make("HealthBar", hud.transform, typeof(Image)).GetComponent<Image>());
            Set(combat, "_healthValue", Make("HealthValue", hud.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
            Set(combat, "_fireUltimateBar", Make("FireUltimateBar", hud.transform, typeof(Image)).GetComponent<Image>());
            Set(combat, "_waterUltimateBar", Make("WaterUltimateBar", hud.transform, typeof(Image)).GetComponent<Image>());
            Set(combat, "_ultimatevalueUI", Make("UltimateValue", hud.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
            Set(combat, "damageIndicator", DamageIndicator(player.transform));
            Set(combat, "_basicAttack_1_Spawner", spawner1);
            // Basic attacks 1 and 2 share the single front spawner, while attack 3 gets the fanned
            // array of three.
            Set(combat, "_basicAttack_2_Spawner", spawner1);
            Set(combat, "_basicAttack_3_Spawner", spawners3);
            Set(combat, "_objectPool", pool);
            Set(combat, "_waterUltimateTriggerBox", water);
            Set(combat, "_playerStatsManager", stats);

            var playerInput = player.GetComponent<PlayerInput>();
            // The action asset is assigned first. Every Bind below names an action in it by
            // string, and AddAction adds CheatCodeTPBoss to that same asset.
            playerInput.actions = GameData.Asset<InputActionAsset>("PlayerControls");
            // Move is bound as a Value action; the other actions use Bind's default type.
            playerInput.Bind("Move", movement.OnMove, InputActionType.Value);
            playerInput.Bind("Dash", movement.OnDash);
            // These handler methods take no context, so each lambda drops the callback argument.
            playerInput.Bind("Combat", _ => input.OnCombat());
            playerInput.Bind("SpecialAttack", _ => input.SpecialAttack());
            playerInput.Bind("Ultimate", _ => input.OnUltimate());
            // CheatCodeTPBoss is added without any Bind here, so this method attaches no listener
            // to it.
            playerInput.actions.AddAction("CheatCodeTPBoss");
            return player;
        }

        /// <summary>
        /// The loadout the weapons rack sets on the PlayerStats asset: weapon ("Melee" or "Range"), then the
        /// element of the hits, then the ultimate's; the scene reads them when it loads.
        /// </summary>
        public static void Loadout(PlayerStats stats, params string[] words)
        {
            // Each word is optional and matched case-insensitively, so "range" sets Range. A word
            // that names no enum value makes Enum.Parse throw ArgumentException, and any fields
            // set from earlier words stay changed.
            if (words.Length > 0) stats._Weapon = Enum.Parse<WeaponEnums>(words[0], true);
            if (words.Length > 1) stats._NormalElementType = Enum.Parse<ElementType>(words[1], true);
            if (words.Length > 2) stats._UltimateElementType = Enum.Parse<ElementType>(words[2], true);
        }

        /// <summary>The Hotbar of the dungeon HUD, wired to the HotbarSlot1-4 actions.</summary>
        public static void Hotbar(GameObject player)
        {
            // GameObject.Find sees only active objects, so Build must have made an active
            // PlayerHUD; otherwise Find gives null and .transform throws.
            GameObject bar = Make("Hotbar", GameObject.Find("PlayerHUD").transform);
            var hotbar = bar.AddComponent<Hotbar>();
            var slots = new Image[4];
            // The objects are named from i + 1, so index 0 holds HotbarSlot1 and index 3 holds
            // HotbarSlot4.
            for (int i = 0; i < 4; i++) slots[i] = Make("HotbarSlot" + (i + 1), bar.transform, typeof(Image)).GetComponent<Image>();
            Set(hotbar, "_slots", slots);
            var playerInput = player.GetComponent<PlayerInput>();
            playerInput.Bind("HotbarSlot1", hotbar.OnHotbarSlot1);
            playerInput.Bind("HotbarSlot2", hotbar.OnHotbarSlot2);
            playerInput.Bind("HotbarSlot3", hotbar.OnHotbarSlot3);
            playerInput.Bind("HotbarSlot4", hotbar.OnHotbarSlot4);
        }

        /// <summary>A damage number: a canvas whose first child shows the text; that child's animation ends in DestroyParent.</summary>
        public static DamageIndicator DamageIndicator(Transform owner)
        {
            GameObject text = Engine.Asset(() =>
            {
                GameObject canvas = new GameObject("DamageText", typeof(Canvas));
                Make("Text", canvas.transform, typeof(TextMeshProUGUI), typeof(Animator), typeof(DestroyOnAnimationEnd));
                return canvas;
            });
            // The indicator goes on the owner itself and gets the owner's transform as _enemy;
            // Build passes the player's transform.
            var indicator = owner.gameObject.AddComponent<DamageIndicator>();
            Set(indicator, "_damageTextPrefab", text);
            Set(indicator, "_enemy", owner);
            return indicator;
        }

        private static T Trigger<T>(string name, GameObject owner, Type script) where T : Collider
        {
            GameObject go = Make(name, owner.transform, typeof(T), script);
            var collider = go.GetComponent<T>();
            // Every collider made here is a trigger, so it reports overlaps instead of blocking
            // movement.
            collider.isTrigger = true;
            return collider;
        }

        /// <summary>
        /// A trigger sphere of radius 0.3 with a Rigidbody; the given speed and a _disableTime of
        /// 0.05 go to its RangeCombatApplyDamage.
        /// </summary>
        private static GameObject Projectile(string name, float speed) => Engine.Asset(() =>
        {
            GameObject projectile = new GameObject(name, typeof(SphereCollider), typeof(Rigidbody));
            projectile.GetComponent<SphereCollider>().isTrigger = true;
            projectile.GetComponent<SphereCollider>().radius = 0.3f;
            var damage = projectile.AddComponent<RangeCombatApplyDamage>();
            Set(damage, "speed", speed);
            Set(damage, "_rb", projectile.GetComponent<Rigidbody>());
            Set(damage, "_disableTime", 0.05f);
            return projectile;
        });

        private static GameObject Wall() => Engine.Asset(() =>
        {
            GameObject wall = new GameObject("SpecialAttack2Wall", typeof(BoxCollider), typeof(Animator));
            wall.GetComponent<BoxCollider>().size = new Vector3(4f, 2f, 0.5f);
            wall.layer = 7;
            wall.AddComponent<SpecialAttack2_Wall_Behaviour>();
            return wall;
        });
    }
}
