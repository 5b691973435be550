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
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
    }

    public class AudioClip : Object
    {
    }
    public class Font : Object { }
    public class Material : Object
    {
        public Color color = Color.white;
        readonly System.Collections.Generic.Dictionary<string, float> m_floats = new System.Collections.Generic.Dictionary<string, float>();
        public void SetFloat(string property, float value) { m_floats[property] = value; }
        public float GetFloat(string property) { float v; return m_floats.TryGetValue(property, out v) ? v : 0f; }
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
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }


    public class Camera : Behaviour
    {
        public float orthographicSize = 160f;
        public Color backgroundColor = Color.black;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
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
        /// <summary>Every clip this source was told to play, in order (nothing is heard).</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public void Play() { isPlaying = clip != null; if (clip != null) Played.Add(clip); }
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { if (c != null) Played.Add(c); }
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
        public string name;
        public AnimationClip clip;
        public float time;
        public bool enabled;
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
                if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState { name = name };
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
            s.enabled = true;
            s.time = 0f;
            m_playingUntil = Time.time + s.length;
            Played.Add(name);
            return true;
        }
        public void Blend(string name) { this[name].enabled = true; }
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
                gameObject.SendMessage(e.functionName, e);
            }
        }
        public bool IsPlaying(string name) { return m_playing == name && isPlaying; }
        /// <summary>The clip last played (not a Unity member).</summary>
        public string LastPlayed { get { return Played.Count > 0 ? Played[Played.Count - 1] : null; } }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 a, Vector3 b) { }
    }
}
