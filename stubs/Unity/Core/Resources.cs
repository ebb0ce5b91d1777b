// Stand-in for UnityEngine.Resources: what the host added under a path, null where none.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_items = new Dictionary<string, Object>();

        /// <summary>Host hook: makes the asset loadable under the path.</summary>
        public static void Add(string path, Object asset) => s_items[path] = asset;

        public static Object Load(string path) => s_items.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;

        internal static void Reset() => s_items.Clear();
    }
}
