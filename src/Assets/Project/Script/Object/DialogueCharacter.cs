/*
 * Drives a dialogue character built from a body sprite and a matching shadow sprite. Each sprite,
 * scale, alpha and animation change is applied to both, so they stay in step. Position and the
 * parent animation act on the object's transform instead.
 */
using UnityEngine;

public class DialogueCharacter : MonoBehaviour
{
    //対話で使う画像のクラスです
    public tk2dSprite m_characterBody;
    public tk2dSprite m_characterShadow;

    /// <summary>
    /// Makes the character visible again: the body becomes fully opaque and the shadow goes to 0.3
    /// alpha. Each sprite keeps its RGB.
    /// </summary>
    public void ResetAlpha()
    {
        m_characterBody.color = new Color(
            m_characterBody.color.r,
            m_characterBody.color.g,
            m_characterBody.color.b,
            1.0f);

        m_characterShadow.color = new Color(
            m_characterShadow.color.r,
            m_characterShadow.color.g,
            m_characterShadow.color.b,
            0.3f);
    }

    /// <summary>
    /// Hides both sprites by zeroing alpha while keeping RGB, so ResetAlpha can restore them with
    /// their tint intact.
    /// </summary>
    public void SetTransparent()
    {
        m_characterBody.color = new Color(
            m_characterBody.color.r,
            m_characterBody.color.g,
            m_characterBody.color.b,
            0.0f);

        m_characterShadow.color = new Color(
            m_characterShadow.color.r,
            m_characterShadow.color.g,
            m_characterShadow.color.b,
            0.0f);
    }

    //スケール設定
    public void SetScale(Vector3 scale)
    {
        m_characterBody.scale = scale;
        m_characterShadow.scale = scale;
    }

    public void SetSprite(string spriteName)
    {
        m_characterBody.SetSprite(spriteName);
        m_characterShadow.SetSprite(spriteName);
    }

    public void PlayAnimation(string animationName)
    {
        m_characterBody.animation.Play(animationName);
        m_characterShadow.animation.Play(animationName);
    }

    public void PlayParentAnimation(string animationName)
    {
        // Needs a parent object that has an Animation component.
        transform.parent.animation.Play(animationName);
    }

    public void SetLocalPosition(Vector3 position)
    {
        transform.localPosition = position;
    }

    /// <summary>
    /// For each sprite, plays the default clip, applies its pose at once with Sample, then stops
    /// it. This leaves the pose in place without the clip running on.
    /// </summary>
    public void HardResetAnimation()
    {
        m_characterBody.animation.Play();
        m_characterBody.animation.Sample();
        m_characterBody.animation.Stop();

        m_characterShadow.animation.Play();
        m_characterShadow.animation.Sample();
        m_characterShadow.animation.Stop();
    }
}
