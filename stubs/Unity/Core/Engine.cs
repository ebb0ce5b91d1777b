// Stand-in for Unity's player loop: the scene's objects, the order of the per-frame messages,
// end-of-frame destroys and scene loads, and the hooks that the host (example/) and tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<(Object obj, float time)> s_destroyQueue = new List<(Object, float)>();
        private static List<Component> s_deferred;
        private static float s_fixedAccumulator;

        internal static bool CreatingAssets;

        /// <summary>Rethrow exceptions from messages instead of only logging them (tests set it).</summary>
        public static bool ThrowExceptions;

        /// <summary>Set by Application.Quit; the host ends its loop.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs after each frame; the devices clear their one-frame presses here.</summary>
        public static event Action FrameEnded;

        /// <summary>Runs after the Update messages with the frame's scaled seconds; navigation agents move here.</summary>
        public static event Action<float> Updated;

        /// <summary>Runs after each fixed step; the physics and navigation stand-ins move things here.</summary>
        public static event Action<float> FixedStepped;

        /// <summary>Empties the world: every object, queue, registry and clock starts afresh.</summary>
        public static void Reset()
        {
            // Teardown messages may make new objects (a singleton asked for); they go too.
            for (int pass = 0; pass < 10 && s_objects.Count > 0; pass++)
            {
                foreach (GameObject go in s_objects.ToList())
                    if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
                s_objects.RemoveAll(g => g.destroyed);
            }
            s_objects.Clear();
            s_destroyQueue.Clear();
            s_deferred = null;
            s_fixedAccumulator = 0f;
            Coroutines.Reset();
            Time.Reset();
            QuitRequested = false;
            SceneManager.Reset();
            Resources.Reset();
            Resetting?.Invoke();
        }

        /// <summary>Other parts of the stand-in clear their statics here.</summary>
        public static event Action Resetting;

        /// <summary>Builds prefabs or assets: objects made inside are not in the scene and get no messages.</summary>
        public static T Asset<T>(Func<T> build)
        {
            bool was = CreatingAssets;
            CreatingAssets = true;
            try { return build(); }
            finally { CreatingAssets = was; }
        }

        /// <summary>Builds scene objects as a scene load does: Awake and OnEnable once all of them exist.</summary>
        public static void Build(Action build)
        {
            bool outer = s_deferred == null;
            if (outer) s_deferred = new List<Component>();
            try { build(); }
            finally
            {
                if (outer)
                {
                    List<Component> pending = s_deferred;
                    s_deferred = null;
                    foreach (Component c in pending)
                        if (c.go.Live) Awaken(c);
                }
            }
        }

        internal static void Register(GameObject go) => s_objects.Add(go);

        public static IEnumerable<GameObject> SceneObjects() => s_objects.Where(g => !g.destroyed).ToList();

        internal static void Awaken(Component c)
        {
            if (s_deferred != null) { if (!s_deferred.Contains(c)) s_deferred.Add(c); return; }
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Send(c, "Awake");
            }
            if (!c.destroyed && c.go.Live && (!(c is Behaviour b) || b.enabled)) Messages.Send(c, "OnEnable");
        }

        /// <summary>The object's activeInHierarchy changed: messages down the tree to those that follow it.</summary>
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset) return;
            var tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToList())
                {
                    if (nowActive) Awaken(c);
                    else if (c.awoken && (!(c is Behaviour b) || b.enabled)) Messages.Send(c, "OnDisable");
                }
                if (nowActive) continue;
                Coroutines.StopAll(g);
                foreach (Rigidbody body in g.GetComponents<Rigidbody>()) body.ClearPending();
            }
        }

        private static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelfField) Collect(child.gameObject, tree);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject g && g.isAsset || obj is Component c && c.go.isAsset) { DestroyNow(obj); return; }
            s_destroyQueue.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    var tree = new List<GameObject>();
                    CollectAll(go, tree);
                    bool active = go.activeInHierarchy;
                    foreach (GameObject g in tree)
                    {
                        bool live = active && g.activeInHierarchy && !g.isAsset;
                        foreach (Component c in g.components.ToList()) Teardown(c, live);
                    }
                    go.transform.SetParent(null, true);
                    foreach (GameObject g in tree)
                    {
                        g.destroyed = true;
                        Coroutines.StopAll(g);
                        s_objects.Remove(g);
                    }
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not allowed.");
                    break;
                case Component comp:
                    Teardown(comp, comp.go.Live);
                    comp.go.components.Remove(comp);
                    if (comp is MonoBehaviour mb) Coroutines.StopAll(mb);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        private static void CollectAll(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children.ToList()) CollectAll(child.gameObject, tree);
        }

        private static void Teardown(Component c, bool live)
        {
            if (c.destroyed) return;
            if (c.awoken && live && (!(c is Behaviour b) || b.enabled)) Messages.Send(c, "OnDisable");
            if (c.awoken) Messages.Send(c, "OnDestroy");
            c.destroyed = true;
        }

        /// <summary>
        /// Runs one frame of the given length in seconds, in Unity's order; <paramref name="eventSystem"/> (host
        /// hook) plays the frame's pointer input as the EventSystem's Update does, after the due Start calls.
        /// </summary>
        public static void Frame(float seconds, Action eventSystem = null)
        {
            Time.BeginFrame(seconds);

            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started || !mb.awoken || !mb.isActiveAndEnabled || mb.destroyed) continue;
                mb.started = true;
                Messages.Send(mb, "Start");
            }

            float frameDelta = Time.deltaTime;
            s_fixedAccumulator += frameDelta;
            Time.deltaTime = Time.fixedDeltaTime; // inside FixedUpdate deltaTime is the fixed step
            while (s_fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                FixedStepped?.Invoke(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;

            eventSystem?.Invoke();
            SendAll("Update");
            Updated?.Invoke(Time.deltaTime);
            Coroutines.Tick();
            SendAll("LateUpdate");

            DestroyDue();
            SceneManager.EndOfFrame();
            FrameEnded?.Invoke();
        }

        /// <summary>Carries out the destroys that are due; a scene load runs it too, so an object destroyed while loading (in Awake) gets no Start.</summary>
        internal static void DestroyDue()
        {
            foreach (var entry in s_destroyQueue.ToList())
            {
                if (entry.time > Time.time) continue;
                s_destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
        }

        /// <summary>Runs frames of the given length until the seconds have passed in real time.</summary>
        public static void Run(float seconds, float frame = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-6f && !QuitRequested; t += frame) Frame(frame);
        }

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed && mb.go.Live) Messages.Send(mb, message);
        }

        private static List<MonoBehaviour> LiveBehaviours()
            => s_objects.Where(g => g.Live).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        /// <summary>Destroys every object that is not kept by DontDestroyOnLoad (a single scene load).</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in s_objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            s_destroyQueue.RemoveAll(e => Object.IsNull(e.obj));
        }
    }
}
