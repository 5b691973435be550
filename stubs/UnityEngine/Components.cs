// Stand-in for Unity's built-in components and assets (Camera, Animation, AudioSource, Light, Renderer,
// colliders, particle systems, TextAsset, clips, fonts): fields and state only; nothing is drawn or heard. A playing
// Animation sends its clip's events (set by the host where the art's clip has them) to its object's scripts.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
    }

    public class AudioClip : Object
    {
    }
    public class Font : Object { }
    public class Material : Object
    {
        /// <summary>
        /// An empty body: Unity sets the named shader property, but here nothing changes.
        /// </summary>
        public void SetFloat(string property, float value) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }


    public class Camera : Behaviour
    {
        public float orthographicSize = 160f;

        public static Camera main
        {
            get
            {
                // Unity's Camera.main takes the first enabled camera tagged MainCamera; this stub
                // doesn't check enabled.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Always an unrotated orthographic mapping, unlike Unity, which uses the camera's
            // rotation and projection.
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public int priority = 128;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false when a non-looping
        /// clip ends. PlayDelayed starts at once and ignores its delay.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }


    public class AnimationClip : Object
    {
        public float length = Animation.ClipTime;
        readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
        /// <summary>The clip's animation events, in time order; the playing Animation sends each to its object.</summary>
        public AnimationEvent[] events { get { return m_events.ToArray(); } set { m_events.Clear(); foreach (AnimationEvent e in value) AddEvent(e); } }
        public void AddEvent(AnimationEvent e) { m_events.Add(e); m_events.Sort((x, y) => x.time.CompareTo(y.time)); }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public float floatParameter;
        public int intParameter;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float length { get { return clip != null ? clip.length : Animation.ClipTime; } }
    }

    /// <summary>Legacy animation: Play(name) records the clip, which counts as playing for ClipTime seconds of game time.</summary>
    public class Animation : Behaviour
    {
        public const float ClipTime = 0.5f;

        public bool playAutomatically = true;
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        string m_playing;
        float m_playingUntil;
        float m_playedAt;
        int m_nextEvent;
        /// <summary>Every clip name played, in order.</summary>
        public readonly List<string> Played = new List<string>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // An unknown name makes a new empty state here; Unity returns null.
                if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState();
                return s;
            }
        }

        public void AddClip(AnimationClip c, string name) { this[name].clip = c; }

        public bool Play() { return Play(clip != null ? clip.name : "default"); }
        public bool Play(string name)
        {
            m_playing = name;
            AnimationState s = this[name];
            if (s.clip == null && clip != null && clip.name == name) s.clip = clip;
            m_playedAt = Time.time;
            m_nextEvent = 0;
            m_playingUntil = Time.time + s.length;
            Played.Add(name);
            // Always true here; Unity returns false when the clip can't be played.
            return true;
        }
        public void Blend(string name) { }
        public void Stop() { m_playing = null; }
        public void Stop(string name) { if (m_playing == name) m_playing = null; }
        public void Sample() { }
        public bool isPlaying { get { return m_playing != null && Time.time < m_playingUntil; } }

        // Sends the playing clip's events whose time has come to the object's scripts, as Unity does.
        void Update()
        {
            string playing = m_playing;
            AnimationClip c = playing != null ? this[playing].clip : null;
            if (c == null) return;
            AnimationEvent[] events = c.events;
            while (m_playing == playing && m_nextEvent < events.Length && events[m_nextEvent].time <= Time.time - m_playedAt)
            {
                AnimationEvent e = events[m_nextEvent++];
                // Always passes the AnimationEvent itself; Unity picks the argument from the
                // receiving method's parameter type.
                gameObject.SendMessage(e.functionName, e);
            }
        }
        /// <summary>The clip last played (not a Unity member).</summary>
        public string LastPlayed { get { return Played.Count > 0 ? Played[Played.Count - 1] : null; } }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
