// Stand-in for the game engine's (UnityEngine) legacy Animation, AnimationState, AnimationClip and Animator:
// they hold their values and 'playing' flags; a clip plays for its length (0 for a blank clip) of game time, and each
// frame after the coroutines a playing state sends each event of its clip whose time has passed, once a play, to the
// scripts of its object (the function named, with its parameter where it takes one). An Animation holds the clips
// its prefab gives it (m_Animations); the art is not there, so it has every other clip asked of it, as a blank one.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get => m_Events.ToArray(); set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); } }
        public void AddEvent(AnimationEvent evt) => m_Events.Add(evt);
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public int intParameter { get; set; }
        public float time { get; set; }
    }

    public class AnimationState
    {
        internal float m_StartTime = -1f;
        internal Animation m_Owner;
        internal int m_Sent;

        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// In this stub, time is the elapsed game time multiplied by speed, so a change of speed
        /// rescales time already played. For example, 2 s into a play at speed 1, setting speed to
        /// 2 makes time jump to 4. In Unity the state goes on from where it was.
        /// </summary>
        public float speed { get; set; } = 1f;
        public float length => clip != null ? clip.length : 0f;
        public float time
        {
            get => enabled && m_StartTime >= 0f ? (Time.time - m_StartTime) * speed : 0f;
            set => m_StartTime = speed != 0f ? Time.time - value / speed : Time.time;
        }
        public float normalizedTime { get => length > 0f ? time / length : 1f; set => time = value * length; }
        public int layer { get; set; }
        internal bool Playing
        {
            get
            {
                if (!enabled) return false;
                WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : m_Owner != null ? m_Owner.wrapMode : WrapMode.Default;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
                return time < length;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        static readonly List<Animation> s_WithEvents = new List<Animation>();
        readonly List<AnimationState> m_States = new List<AnimationState>();
        AnimationClip[] m_Animations = new AnimationClip[0];

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public bool isPlaying { get { foreach (var s in m_States) if (s.Playing) return true; return false; } }

        /// <summary>
        /// Unity returns null for a name that has no state. This stub instead makes a blank clip
        /// and a state for it, so a state is returned for any non-null name.
        /// </summary>
        public AnimationState this[string name] => StateFor(name);
        public int GetClipCount() => m_States.Count;
        public AnimationClip GetClip(string name) => StateFor(name)?.clip;

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            m_States.Add(new AnimationState { clip = clip, name = newName, m_Owner = this, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
        }
        public void RemoveClip(string clipName) => m_States.RemoveAll(s => s.name == clipName);
        public void RemoveClip(AnimationClip clip) => m_States.RemoveAll(s => s.clip == clip);

        AnimationState StateFor(string name)
        {
            name ??= clip != null ? clip.name : null;
            if (name == null) return null;
            var s = m_States.Find(x => x.name == name);
            if (s == null)
            {
                AddClip(clip != null && clip.name == name ? clip : System.Array.Find(m_Animations, c => c.name == name) ?? new AnimationClip { name = name }, name);
                s = m_States[m_States.Count - 1];
            }
            return s;
        }

        public bool Play() => Play(clip != null ? clip.name : null, PlayMode.StopSameLayer);
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        /// <summary>
        /// For a name it doesn't know, Unity returns false and plays nothing. This stub adds a
        /// blank state, so it gives true whenever the name, or the default clip's name, is not
        /// null.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            var s = StateFor(animation);
            if (s == null) return false;
            foreach (var o in m_States) if (mode == PlayMode.StopAll || o.layer == s.layer) o.enabled = false;
            s.enabled = true;
            s.weight = 1f;
            s.time = 0f;
            s.m_Sent = 0;
            if (s.clip?.events.Length > 0 && !s_WithEvents.Contains(this)) s_WithEvents.Add(this);
            return true;
        }

        // The engine's animation update: the events whose time has passed, in the order of their times.
        internal static void SendEvents()
        {
            s_WithEvents.RemoveAll(a => a.m_Destroyed);
            foreach (var a in s_WithEvents.ToArray())
                foreach (var s in a.m_States.ToArray())
                {
                    var events = s.clip != null ? s.clip.events : new AnimationEvent[0];
                    System.Array.Sort(events, (x, y) => x.time.CompareTo(y.time));
                    while (a.isActiveAndEnabled && s.enabled && s.m_Sent < events.Length && events[s.m_Sent].time <= s.time)
                    {
                        var e = events[s.m_Sent++];
                        a.gameObject.SendMessage(e.functionName, e.intParameter);
                    }
                }
        }

        /// <summary>
        /// This stub ignores fadeLength and plays the clip at once, stopping its layer. Unity
        /// blends the weights in over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void Stop() { foreach (var s in m_States) { s.enabled = false; s.m_StartTime = -1f; } }
        public void Stop(string name) { var s = m_States.Find(x => x.name == name); if (s != null) { s.enabled = false; s.m_StartTime = -1f; } }
        public bool IsPlaying(string name) => m_States.Find(x => x.name == name)?.Playing ?? false;
        public IEnumerator GetEnumerator() => m_States.ToArray().GetEnumerator();
    }

    public class Animator : Behaviour { }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }
}
