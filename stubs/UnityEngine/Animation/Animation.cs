// Part of the stand-in for the Unity engine: the legacy Animation component keeps its clip states, whose time advances
// while they play (nothing is animated); ParticleSystem keeps its speed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public class AnimationClip : Object
    {
        // Unity computes the length from the curves; here the host that builds a clip sets it.
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    [Serializable]
    public class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            this.speed = 1f;
            this.weight = 1f;
            this.wrapMode = clip.wrapMode;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; }
        public float weight { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        // Advances a playing state; a state that runs off its end stops and rewinds unless it loops or clamps forever.
        internal void Advance(float deltaTime)
        {
            if (!enabled) return;
            time += deltaTime * speed;
            bool past = speed >= 0f ? time >= length : time <= 0f;
            if (!past) return;
            switch (wrapMode)
            {
                case WrapMode.Loop:
                case WrapMode.PingPong:
                    time = length > 0f ? ((time % length) + length) % length : 0f;
                    break;
                case WrapMode.ClampForever:
                    time = Mathf.Clamp(time, 0f, length);
                    break;
                default:
                    enabled = false;
                    time = 0f;
                    break;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        static readonly List<Animation> all = new List<Animation>();
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public int GetClipCount() { return states.Count; }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState(clip, newName));
            if (this.clip == null) this.clip = clip;
        }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }

        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play()
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }

        // Plays the named state from where it stands, stopping the others of its layer.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState s in states)
                if (s != state && s.layer == state.layer && s.enabled) { s.enabled = false; s.time = 0f; }
            state.enabled = true;
            lock (all) if (!all.Contains(this)) all.Add(this);
            return true;
        }

        // Like playAutomatically in Unity: the default clip plays when the component is enabled.
        void OnEnable() { Play(); }

        public void Stop()
        {
            foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
        }

        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        internal static void Reset() { lock (all) all.Clear(); }

        // Run once a frame by the player loop.
        internal static void AdvanceAll(float deltaTime)
        {
            Animation[] playing;
            lock (all) playing = all.ToArray();
            foreach (Animation a in playing)
            {
                if (a == null || !a.isPlaying) { lock (all) all.Remove(a); continue; }
                if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
                foreach (AnimationState s in a.states) s.Advance(deltaTime);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed { get; set; } = 1f;
    }
}
