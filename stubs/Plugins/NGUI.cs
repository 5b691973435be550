// Stand-in for the NGUI plugin: labels keep text, color and font; NGUITools adds children and broadcasts
// messages; TweenAlpha reaches its alpha after its duration; UIRoot keeps the list of roots in the scene.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public Color gradientTop = Color.white;
    public Font trueTypeFont;
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    void Awake() { list.Add(this); }
    void OnDestroy() { list.Remove(this); }
}

public static class NGUITools
{
    /// <summary>A new empty child of the parent.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>An instance of the prefab as a child of the parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>Sends the message to every active game object in the scene.</summary>
    public static void Broadcast(string funcName)
    {
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
    }
}

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    protected float m_elapsed;

    protected virtual void Sample(float factor) { }

    void Update()
    {
        m_elapsed += Time.deltaTime;
        float factor = duration > 0f ? Mathf.Clamp01(m_elapsed / duration) : 1f;
        Sample(factor);
        if (factor >= 1f) enabled = false;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIWidget Widget { get { return GetComponent<UIWidget>(); } }

    protected override void Sample(float factor)
    {
        UIWidget w = Widget;
        if (w != null) w.alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        UIWidget w = tween.Widget;
        tween.from = w != null ? w.alpha : 1f;
        tween.to = alpha;
        tween.duration = duration;
        tween.m_elapsed = 0f;
        tween.enabled = true;
        if (duration <= 0f) tween.Sample(1f);
        return tween;
    }
}
