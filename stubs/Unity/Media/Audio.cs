// Stand-in for UnityEngine's audio (AudioSource, AudioClip, AudioSettings): keeps what is set and sounds nothing.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float _length;

        /// <summary>A blank clip (length 0) with the given name; the host makes these.</summary>
        public AudioClip() { name = ""; }
        public AudioClip(string name, float length = 0f) { this.name = name; _length = length; }

        /// <summary>Seconds.</summary>
        public float length => _length;
    }

    public static class AudioSettings
    {
        /// <summary>The audio clock in seconds: unscaled time since the start.</summary>
        public static double dspTime => Time.unscaledTime;
    }

    /// <summary>
    /// isPlaying is true from Play (or PlayDelayed/PlayScheduled) until Stop, while the
    /// source is active and enabled; clips do not run out. One-shots do not
    /// change isPlaying, as in Unity.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        [NonSerialized] private bool _playing;

        public bool isPlaying => _playing && isActiveAndEnabled;

        public void Play() => Begin(0d);
        public void PlayDelayed(float delay) => Begin(delay);
        public void PlayScheduled(double time) => Begin(time);

        private void Begin(double at)
        {
            if (!isActiveAndEnabled) return; // Unity: "Can not play a disabled audio source".
            _playing = true;
        }

        public void Stop() => _playing = false;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }
}
