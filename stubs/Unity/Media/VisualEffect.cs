// Stand-in for UnityEngine.VFX.VisualEffect (Visual Effect Graph package): records play state and exposed floats, draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        [NonSerialized] private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        /// <summary>How many times Play was called.</summary>
        [NonSerialized] public int playCount;
        /// <summary>True after Play until Stop.</summary>
        [NonSerialized] public bool playing;

        public void Play() { playCount++; playing = true; }
        public void Stop() => playing = false;

        public void SetFloat(string name, float f) => _floats[name] = f;
        public float GetFloat(string name) => _floats.TryGetValue(name, out float f) ? f : 0f;
    }
}
