// Stand-in for UnityEngine.VFX.VisualEffect (Visual Effect Graph package): keeps how often it was played and its exposed floats, draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        [NonSerialized] private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        [NonSerialized] public int playCount;

        public void Play() => playCount++;

        public void SetFloat(string name, float f) => _floats[name] = f;
    }
}
