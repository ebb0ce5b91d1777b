// Stand-in for UnityEngine.Animator and RuntimeAnimatorController (Mecanim): keeps what is set on it and plays nothing.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>An animator controller asset; here only a named object.</summary>
    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController() { name = ""; }
        public RuntimeAnimatorController(string name) { this.name = name; }
    }

    /// <summary>
    /// Records triggers and the states asked for. There is no state machine: a trigger stays set
    /// until ResetTrigger, and the current state is the last one played or cross-faded to.
    /// Animation events are not raised here; the host calls those methods by name.
    /// </summary>
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();

        public RuntimeAnimatorController runtimeAnimatorController;

        [NonSerialized] private float _speed = 1f;
        /// <summary>Triggers set and not yet reset, by hash.</summary>
        [NonSerialized] private readonly HashSet<int> _triggers = new HashSet<int>();
        /// <summary>Every SetTrigger call in order, by name (a hash not made by StringToHash shows as its number).</summary>
        [NonSerialized] public readonly List<string> triggerLog = new List<string>();
        /// <summary>Every Play, CrossFade and CrossFadeInFixedTime call in order, by state name.</summary>
        [NonSerialized] public readonly List<string> playedStates = new List<string>();
        /// <summary>The last state played or cross-faded to; null before any.</summary>
        [NonSerialized] public string currentState;

        public float speed { get => _speed; set => _speed = value; }

        /// <summary>A stable hash of the name (CRC-32 of its UTF-8 bytes).</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            int hash = unchecked((int)~crc);
            lock (s_names) s_names[hash] = name;
            return hash;
        }

        private static string NameOf(int hash)
        {
            lock (s_names) return s_names.TryGetValue(hash, out string n) ? n : hash.ToString();
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id)
        {
            _triggers.Add(id);
            triggerLog.Add(NameOf(id));
        }

        public void ResetTrigger(int id) => _triggers.Remove(id);

        public void Play(string stateName) => Enter(stateName);

        public void CrossFade(string stateName, float normalizedTransitionDuration) => Enter(stateName);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) => Enter(stateName);

        private void Enter(string state)
        {
            currentState = state;
            playedStates.Add(state);
        }
    }
}
