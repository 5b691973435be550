/*
 * Animates a clipped sprite's bottom-left clip x with a linear iTween value tween over the given
 * seconds. ClipIn tweens from m_minVal to m_maxVal and ClipOut goes the reverse way. Each tween
 * step writes the value and rebuilds the sprite. Both methods return false and start nothing when
 * Awake found no tk2dClippedSprite.
 */
using UnityEngine;

public class tk2dSpriteCliper : MonoBehaviour
{
    private tk2dClippedSprite sprite;

    public float m_minVal = 0.0f;
    public float m_maxVal = 1.0f;

    private void Awake()
    {
        sprite = GetComponent<tk2dClippedSprite>();
    }

    public bool ClipIn(float time)
    {
        if (sprite == null) return false;
        iTween.ValueTo(gameObject, iTween.Hash("from", m_minVal, "to", m_maxVal,
                                "time", time, "onupdate", "OniTweenUpdate",
                                "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear));
        return true;
    }

    public bool ClipOut(float time)
    {
        if (sprite == null) return false;
        iTween.ValueTo(gameObject, iTween.Hash("from", m_maxVal, "to", m_minVal,
                                "time", time, "onupdate", "OniTweenUpdate",
                                "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear));
        return true;
    }

    private void OniTweenUpdate(float v)
    {
        if (sprite != null)
        {
            // Only x is tweened; y is kept from the sprite's current clip.
            sprite._clipBottomLeft = new Vector2(v, sprite._clipBottomLeft.y);
            sprite.Build();
        }
    }
}
