/*
 * Builds the room's mini boss as an inactive MiniBossArena holding three enemy bodies: one body,
 * two hands and one head. A StartMiniBoss trigger box placed beside the arena holds a reference to
 * it. Every part is built through Part, so all begin in EnemySpawn and share the react and death
 * states, differing only in their move and attack states. The body carries MiniBoss, and each hand
 * and the head carry a MiniBossParts that points back at it. MiniBoss is handed the body, both
 * hands, the head's state machine and NavMeshAgent, and a disabled MiniBossRangedAttack. The
 * head's move points are children of the arena, so they move with it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using VALLATRO;
using VALLATRO.Enemy;
using static Example.Host;
using static Example.Enemies;

namespace Example
{
    /// <summary>
    /// The end room's mini boss, hidden until the player walks into its StartMiniBoss trigger: the body
    /// (MiniBoss with the one health bar; it stands out phase one and chases in phase two), two hands that
    /// leave their posts to charge and walk back, and a head that roams between move points at the back of
    /// the room, shoots volleys and, in phase two, bursts of split-up shots. Hits on any part go to the
    /// body's health.
    /// </summary>
    public static class MiniBossPrefab
    {
        public static void Build(Transform room, ScriptableObjectObjectPool pool)
        {
            GameObject arena = Make("MiniBossArena", room);
            // The arena starts inactive, so none of its parts run before the player enters the
            // trigger that receives it below.
            arena.SetActive(false);
            GameObject trigger = Make("StartMiniBoss", room, typeof(BoxCollider), typeof(StartMiniBoss));
            trigger.GetComponent<BoxCollider>().isTrigger = true;
            trigger.GetComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
            // With the centre at y 1 and a height of 2, the box spans y 0 to 2, which keeps its
            // bottom at the room's floor level and covers 16 by 16 around the room origin.
            trigger.GetComponent<BoxCollider>().size = new Vector3(16f, 2f, 16f);
            Set(trigger.GetComponent<StartMiniBoss>(), "miniBoss", arena);

            // The With pairs name StatsEnemy fields by string; only the body's stats get
            // phaseTransitionHealth and transitionTimeDelay.
            StatsEnemy bodyStats = Stats("MiniBossStats", 60f, 10f, 3f).With(("phaseTransitionHealth", 30f), ("transitionTimeDelay", 1f));
            EnemyStateMachine body = Part("MiniBossBody", arena, bodyStats, Vector3.zero, Walker<EnemyChaseCooldown>(), State<EnemyAttackWithoutAnimation>());
            var boss = body.gameObject.AddComponent<MiniBoss>();
            GameObject canvas = Make("MiniBossCanvas", body.transform, typeof(Canvas));
            Set(boss, "healthBar", Make("MiniBossHealthBar", canvas.transform, typeof(Image)).GetComponent<Image>());
            Set(boss, "statsEnemy", bodyStats);
            Set(boss, "_items", new List<GameObject> { Drop(), Drop() });
            Set(boss, "body", body);
            Set(boss, "bodyAnimator", Model(body));

            StatsEnemy handStats = Stats("MiniBossHandStats", 1f, 10f, 2f).With(("attackSpeed", 3f), ("chargeDuration", 0.5f),
                ("chargeSpeed", 500f), ("timeBetweenConsecutiveCharges", 0.5f), ("consecutiveChargesAmount", 2f));
            // The tuples drive both hands. field is the MiniBoss field name, and field +
            // "Animator" gives the matching animator field, so renaming either field on MiniBoss
            // means changing the string here. x places the hands symmetrically at -3 and 3, two
            // units ahead of the body.
            foreach (var (field, name, x) in new[] { ("leftHand", "LeftHand", -3f), ("rightHand", "RightHand", 3f) })
            {
                // Both hands receive the same handStats object, so changing it affects both hands.
                EnemyStateMachine hand = Part(name, arena, handStats, new Vector3(x, 0f, 2f), Walker<EnemyReturnCooldown>(), State<MiniBossMultipleCharges>());
                Hitboxes<AttackEnemy>(hand.gameObject, handStats, 0f);
                Set(hand.gameObject.AddComponent<MiniBossParts>(), "_bossMain", boss);
                Set(boss, field, hand);
                Set(boss, field + "Animator", Model(hand));
            }

            StatsEnemy headStats = Stats("MiniBossHeadStats", 1f, 5f, 0f).With(("attackSpeed", 2f), ("burstSize", 2),
                ("timeBetweenBurstShoots", 0.5f), ("projectileType", "Split"));
            EnemyStateMachine head = Part("MiniBossHead", arena, headStats, new Vector3(0f, 0f, 3f),
                Walker<EnemyMoveRandom>(), State<MiniBossRangedAttackState>(("scriptableObjectObjectPool", pool)));
            Set(head.gameObject.AddComponent<MiniBossParts>(), "_bossMain", boss);
            Transform[] muzzles = Muzzles(head.gameObject, -0.5f, 0.5f);
            var points = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                points[i] = Make("HeadMovePoint" + i, arena.transform).transform;
                // i % 2 picks x and i / 2 picks z. For i = 0 to 3 this gives (-8, 4), (8, 4), (-8,
                // 8) and (8, 8), the four corners of a strip at the back of the arena.
                points[i].localPosition = new Vector3(16f * (i % 2) - 8f, 0f, 4f + 4f * (i / 2));
            }
            Set(head.gameObject.AddComponent<MiniBossHeadMovePoints>(), "movePoints", points);
            var volleys = head.gameObject.AddComponent<MiniBossRangedAttack>();
            // The volley component starts disabled and is handed to MiniBoss as headSecondPhase.
            // Its attackSpeed of 3 and "Glow" projectiles are set apart from headStats, whose
            // attackSpeed is 2 and whose projectiles are "Split".
            volleys.enabled = false;
            Set(volleys, "scriptableObjectObjectPool", pool);
            Set(volleys, "headFirstPhaseAnimator", Model(head));
            Set(volleys, "attackSpeed", 3);
            Set(volleys, "bulletSpawnPoints", muzzles);
            Set(volleys, "projectileType", "Glow");
            // The head's agent starts off; MiniBoss keeps the agent as headNavMesh.
            head.GetComponent<NavMeshAgent>().enabled = false;
            Set(boss, "headFirstPhase", head);
            Set(boss, "headFirstPhaseAnimator", Model(head));
            Set(boss, "headSecondPhase", volleys);
            Set(boss, "headNavMesh", head.GetComponent<NavMeshAgent>());
        }

        /// <summary>A boss part: the shared enemy body that the boss starts (EnemySpawn waits).</summary>
        private static EnemyStateMachine Part(string name, GameObject arena, StatsEnemy stats, Vector3 position, EnemyMoveSOBase move, EnemyAttackSOBase attack)
        {
            // Every part gets the same spawn, react and death states; only the move and attack
            // states come from the caller.
            EnemyStateMachine part = Body(name, stats, State<EnemySpawn>(), move, attack, State<EnemyReact>(), State<EnemyDeathWithoutAnimation>());
            // Passing false keeps the local pose, so the position set next is measured from the
            // arena.
            part.transform.SetParent(arena.transform, false);
            part.transform.localPosition = position;
            return part;
        }

        /// <summary>
        /// includeInactive must be true: the parts sit under an inactive arena, and without it the
        /// search would skip their models and return null.
        /// </summary>
        private static Animator Model(EnemyStateMachine part) => part.GetComponentInChildren<Animator>(true);
    }
}
