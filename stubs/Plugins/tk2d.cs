// Stand-in for the 2D Toolkit plugin (tk2d): sprites keep their sprite name, color and scale, text meshes their
// text and colors; the sprite animator plays named clips, a clip with no frames ending after a short fixed time.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : Object
{
}

public static class tk2dSystem
{
    public static T LoadResourceByName<T>(string name) where T : Object
    {
        return Resources.Load(name, typeof(T)) as T;
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public string spriteName = string.Empty;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    public void SetSprite(string name) { spriteName = name; }
    public void SetSprite(tk2dSpriteCollectionData collection, string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 _clipBottomLeft = Vector2.zero;
    public Vector2 _clipTopRight = new Vector2(1, 1);

    public void Build() { }
}

public class tk2dSpriteAnimationFrame
{
}

public class tk2dSpriteAnimationClip
{
    public string name;
    public float fps = 30f;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

    /// <summary>Seconds the clip plays: its frames at its fps, or a short fixed time when it has none.</summary>
    public float Duration { get { return frames.Length > 0 && fps > 0f ? frames.Length / fps : tk2dSpriteAnimator.EmptyClipTime; } }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public const float EmptyClipTime = 0.5f;

    readonly Dictionary<string, tk2dSpriteAnimationClip> m_clips = new Dictionary<string, tk2dSpriteAnimationClip>();
    tk2dSpriteAnimationClip m_current;
    float m_elapsed;
    bool m_paused;
    /// <summary>Every clip name played, in order.</summary>
    public readonly List<string> Played = new List<string>();

    public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }
    public bool Playing { get { return m_current != null && !m_paused && m_elapsed < m_current.Duration; } }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        tk2dSpriteAnimationClip clip;
        if (!m_clips.TryGetValue(name, out clip)) m_clips[name] = clip = new tk2dSpriteAnimationClip { name = name };
        return clip;
    }

    public void Play(string name) { Play(GetClipByName(name)); }
    public void Play(tk2dSpriteAnimationClip clip)
    {
        m_current = clip;
        m_elapsed = 0f;
        m_paused = false;
        Played.Add(clip.name);
    }
    public void Play() { if (m_current != null) Play(m_current); }
    public bool IsPlaying(string name) { return Playing && m_current.name == name; }
    public void Stop() { m_current = null; }
    public void Pause() { m_paused = true; }
    public void Resume() { m_paused = false; }

    void Update()
    {
        if (m_current != null && !m_paused) m_elapsed += Time.deltaTime;
    }
}

public class tk2dAnimatedSprite : tk2dSprite
{
    tk2dSpriteAnimator Animator { get { return GetComponent<tk2dSpriteAnimator>() ?? gameObject.AddComponent<tk2dSpriteAnimator>(); } }
    public void Play() { Animator.Play(); }
}

public class tk2dFontData : Object
{
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
    public Color color2 = Color.white;
    public tk2dFontData font;

    public void Commit() { }
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonDownEvent;

    public string buttonUpSprite = string.Empty;
    public string buttonDownSprite = string.Empty;
    public string buttonPressedSprite = string.Empty;
    public GameObject targetObject;
    public string messageName = string.Empty;

    /// <summary>Shows the up sprite on the button's own sprite.</summary>
    public void UpdateSpriteIds()
    {
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite != null) sprite.SetSprite(buttonUpSprite);
    }

    /// <summary>What a tap on the button does: its events, then its message to the target (not a tk2d member).</summary>
    public void Press()
    {
        if (ButtonDownEvent != null) ButtonDownEvent(this);
        if (targetObject != null && messageName.Length > 0) targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
    }
}
