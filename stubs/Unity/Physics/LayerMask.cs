// Stand-in for UnityEngine.LayerMask: a bit mask of layers, and the layer names of the project's Tags and Layers settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private int m_Mask;

        /// <summary>The project's layer names. Built-in ones as in a new Unity project; the host adds the game's.</summary>
        private static readonly Dictionary<int, string> s_names = new Dictionary<int, string>
        {
            { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" },
        };

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>Host hook: names a layer (0..31) as the project's Tags and Layers settings do; a null or empty name clears it.
        /// The table is project settings, so Engine.Reset keeps it.</summary>
        public static void SetLayerName(int layer, string name)
        {
            if (layer < 0 || layer > 31) throw new System.ArgumentOutOfRangeException(nameof(layer), "Layers are 0 to 31.");
            if (string.IsNullOrEmpty(name)) s_names.Remove(layer);
            else s_names[layer] = name;
        }

        /// <summary>The layer's index, -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            foreach (KeyValuePair<int, string> pair in s_names)
                if (pair.Value == layerName) return pair.Key;
            return -1;
        }

        /// <summary>The mask of the named layers; unknown names add nothing.</summary>
        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) throw new System.ArgumentNullException(nameof(layerNames));
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }

        public override string ToString() => m_Mask.ToString();
    }
}
