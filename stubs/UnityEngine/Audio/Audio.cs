// Part of the stand-in for the Unity engine: audio sources keep their clip and settings, and their time advances while
// they play (no sound is made).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        /// <summary>
        /// The stream argument is ignored and the clip holds only its sizes, with no sample data,
        /// whereas a Unity clip keeps data that GetData and SetData read and write.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0 || channels <= 0 || frequency <= 0) throw new ArgumentException("AudioClip.Create: length, channels and frequency must be above 0");
            AudioClip c = new AudioClip();
            c.name = name;
            c.samples = lengthSamples;
            c.channels = channels;
            c.frequency = frequency;
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();
        float volumeValue = 1f;

        public AudioClip clip { get; set; }
        public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() { Stop(); }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            time = 0f;
            isPlaying = true;
            lock (playing) if (!playing.Contains(this)) playing.Add(this);
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        internal static void Reset() { lock (playing) playing.Clear(); }

        // Run once a frame by the player loop, with unscaled time as audio is not slowed by Time.timeScale.
        internal static void AdvanceAll(float deltaTime)
        {
            AudioSource[] all;
            lock (playing) all = playing.ToArray();
            foreach (AudioSource s in all)
            {
                if (s == null || !s.isPlaying || s.clip == null) { lock (playing) playing.Remove(s); if (s != null) s.isPlaying = false; continue; }
                s.time += deltaTime * Mathf.Abs(s.pitch);
                if (s.time < s.clip.length) continue;
                if (s.loop && s.clip.length > 0f) s.time %= s.clip.length;
                else s.Stop();
            }
        }
    }
}
