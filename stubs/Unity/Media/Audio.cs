// Stand-in for UnityEngine's audio (AudioSource, AudioClip, AudioSettings): keeps what is set and sounds nothing.
using System;
using System.Collections.Generic;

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

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
    }

    public static class AudioSettings
    {
        /// <summary>The audio clock in seconds: unscaled time since the start.</summary>
        public static double dspTime => Time.unscaledTime;
    }

    /// <summary>
    /// isPlaying is true from Play (or PlayDelayed/PlayScheduled) until Stop or Pause, while the
    /// source is active and enabled; clips do not run out. One-shots are recorded and do not
    /// change isPlaying, as in Unity.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        [NonSerialized] private bool _playing;
        /// <summary>How many times Play, PlayDelayed or PlayScheduled started the source.</summary>
        [NonSerialized] public int playCount;
        /// <summary>The delay of the last PlayDelayed (seconds) or the dspTime of the last PlayScheduled; 0 for Play.</summary>
        [NonSerialized] public double scheduledAt;
        /// <summary>The last clip passed to PlayOneShot, and all of them in order.</summary>
        [NonSerialized] public AudioClip lastOneShot;
        [NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying => _playing && isActiveAndEnabled;

        public void Play() => Begin(0d);
        public void PlayDelayed(float delay) => Begin(delay);
        public void PlayScheduled(double time) => Begin(time);

        private void Begin(double at)
        {
            if (!isActiveAndEnabled) return; // Unity: "Can not play a disabled audio source".
            _playing = true;
            playCount++;
            scheduledAt = at;
        }

        public void Stop() => _playing = false;
        public void Pause() => _playing = false;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !isActiveAndEnabled) return;
            lastOneShot = clip;
            oneShots.Add(clip);
        }
    }
}
