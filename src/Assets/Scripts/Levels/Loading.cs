/*
 * Shows a loading screen with one of five character sprites picked at random on Awake, and grabs
 * the finish sound at the same time. Show stores a continue callback and fades the black screen
 * out; DisplayLoadReady plays the finish sound, then calls that callback if one was given.
 */
using System;
using UnityEngine;

public class Loading : MonoBehaviour
{
    public delegate void OnContinueButtonDelegate();

    public GameObject m_blackScreen;

    public tk2dSprite m_characterSprite;

    OnContinueButtonDelegate m_onContinueButtonDelegate;

    string[] m_allLoadingCharacterSprite = new string[5]
    {
        "0",
        "1",
        "2",
        "3",
        "4",
    };

    public EZScreenPlacement m_hintPlacement;
    public EZScreenPlacement m_characterPlacement;
    public EZScreenPlacement m_loadingTextPlacement;

    void Awake()
    {
		SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		Ekho.GrabAudioClip(soundSpecific.m_loadFinishSE);

        // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to 4.
        m_characterSprite.SetSprite(m_allLoadingCharacterSprite[UnityEngine.Random.Range(0, m_allLoadingCharacterSprite.Length)]);
    }

    public void AdjustWithCamera(Camera cam)
    {
        m_hintPlacement.SetCamera(cam);
        m_characterPlacement.SetCamera(cam);
        m_loadingTextPlacement.SetCamera(cam);
    }

    public void Show(OnContinueButtonDelegate onContinueButtonDelegate)
    {
        m_onContinueButtonDelegate = onContinueButtonDelegate;
        m_blackScreen.animation.Play("BlackScreenFadeOut");
    }

    public void Hide()
    {
        m_blackScreen.animation.Play("BlackScreenFadeIn");
    }

    public void DisplayLoadReady()
    {
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_loadFinishSE);

        if (m_onContinueButtonDelegate != null)
        {
            m_onContinueButtonDelegate();
        }
    }
}
