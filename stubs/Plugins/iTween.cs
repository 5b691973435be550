// Stand-in for the iTween plugin: MoveTo, ValueTo and AudioTo do their work on the target over the given time
// (or at the given speed), send "onupdate" with the current value and "oncomplete" when done.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuad, easeOutCubic, easeOutExpo }

    enum Kind { Move, Value, Audio }

    Kind m_kind;
    Hashtable m_args;
    float m_time;
    float m_elapsed;
    Vector3 m_fromPosition, m_toPosition;
    float m_fromValue, m_toValue;
    AudioSource m_audioSource;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return table;
    }

    static float Float(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_args = args;
        tween.m_time = Float(args, "time", 1f);
        return tween;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>()) if (old.m_kind == Kind.Move) Destroy(old);
        iTween tween = Launch(target, args, Kind.Move);
        tween.m_fromPosition = target.transform.position;
        // Only a Vector3 position is read; iTween also takes a Transform and keys such as islocal
        // and delay, which this stub ignores.
        tween.m_toPosition = (Vector3)args["position"];
        if (args.ContainsKey("speed"))
        {
            float speed = Float(args, "speed", 1f);
            tween.m_time = speed > 0f ? Vector3.Distance(tween.m_fromPosition, tween.m_toPosition) / speed : 0f;
        }
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Value);
        // Reads only floats, unlike iTween's ValueTo, which also tweens vectors, colors and rects.
        tween.m_fromValue = Float(args, "from", 0f);
        tween.m_toValue = Float(args, "to", 0f);
    }

    public static void AudioTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Audio);
        tween.m_audioSource = args.ContainsKey("audiosource") ? (AudioSource)args["audiosource"] : target.GetComponent<AudioSource>();
        tween.m_fromValue = tween.m_audioSource != null ? tween.m_audioSource.volume : 0f;
        tween.m_toValue = Float(args, "volume", tween.m_fromValue);
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeOutCubic: { float u = t - 1f; return u * u * u + 1f; }
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            default: return t;
        }
    }

    void Update()
    {
        m_elapsed += Time.deltaTime;
        float t = m_time > 0f ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
        // The ease defaults to easeOutQuad here; iTween's default is easeOutExpo.
        EaseType ease = m_args.ContainsKey("easetype") ? (EaseType)m_args["easetype"] : EaseType.easeOutQuad;
        float e = Ease(ease, t);
        switch (m_kind)
        {
            case Kind.Move:
                Vector3 p = m_fromPosition + (m_toPosition - m_fromPosition) * e;
                transform.position = p;
                break;
            case Kind.Value:
                // onupdate is sent only for ValueTo here, and oncomplete carries no argument;
                // onupdateparams and oncompleteparams are ignored.
                Send("onupdate", m_fromValue + (m_toValue - m_fromValue) * e);
                break;
            case Kind.Audio:
                if (m_audioSource != null) m_audioSource.volume = m_fromValue + (m_toValue - m_fromValue) * e;
                break;
        }
        if (t >= 1f)
        {
            Destroy(this);
            Send("oncomplete", null);
        }
    }

    void Send(string key, object value)
    {
        if (!m_args.ContainsKey(key)) return;
        GameObject target = m_args.ContainsKey(key + "target") ? (GameObject)m_args[key + "target"] : gameObject;
        if (target != null) target.SendMessage((string)m_args[key], value, SendMessageOptions.DontRequireReceiver);
    }
}
