// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers by name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> s_scenes = new List<(string, Action)>();
        private static readonly List<AsyncOperation> s_pending = new List<AsyncOperation>();
        private static Scene s_active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Host hook: the builder that makes the scene's objects, in build order.</summary>
        public static void AddScene(string name, Action build)
        {
            s_scenes.RemoveAll(s => s.name == name);
            s_scenes.Add((name, build));
        }

        public static Scene GetActiveScene() => s_active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = s_scenes.FindIndex(s => s.name == sceneName);
            if (index < 0)
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation { sceneIndex = index };
            s_pending.Add(op);
            return op;
        }

        /// <summary>Loads the scene now, as the first scene of the player is loaded.</summary>
        public static void LoadNow(string sceneName)
        {
            LoadScene(sceneName);
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            foreach (AsyncOperation op in s_pending.ToArray())
            {
                if (!op.allowSceneActivation) continue;
                s_pending.Remove(op);
                var (name, build) = s_scenes[op.sceneIndex];
                Engine.UnloadScene();
                // The build index is the scene's place in AddScene order, and re-adding a name
                // moves it to the end; in Unity the index comes from the Build Settings list.
                s_active = new Scene { name = name, buildIndex = op.sceneIndex };
                Engine.Build(build);
                Engine.DestroyDue();
                op.isDone = true;
                sceneLoaded?.Invoke(s_active, LoadSceneMode.Single);
            }
        }

        internal static void Reset()
        {
            s_pending.Clear();
            s_active = default;
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }
}
