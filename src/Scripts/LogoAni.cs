/*
 * Private methods that nothing in the class calls, so they are reached by name through Unity
 * messaging such as animation events. Each one either plays a punch sound or fades one of three
 * sprite faders over 0.33 seconds. Only the third fader, m_uniLogoSpriteFader, has no fade-out.
 */
using UnityEngine;

public class LogoAni : MonoBehaviour
{
    public tk2dSpriteFader m_bgSpriteFader;
    public tk2dSpriteFader m_logoSpriteFader;
    public tk2dSpriteFader m_uniLogoSpriteFader;

    private void PlaySlash()
    {
        Ekho.PlaySound("SE_Punch_01");
    }

    private void FadeInBG()
    {
        m_bgSpriteFader.FadeIn(0.33f);
    }

    private void FadeOutBG()
    {
        m_bgSpriteFader.FadeOut(0.33f);
    }

    private void FadeInLogo()
    {
        m_logoSpriteFader.FadeIn(0.33f);
    }

    private void FadeOutLogo()
    {
        m_logoSpriteFader.FadeOut(0.33f);
    }

    private void FadeInUni()
    {
        m_uniLogoSpriteFader.FadeIn(0.33f);
    }
}
