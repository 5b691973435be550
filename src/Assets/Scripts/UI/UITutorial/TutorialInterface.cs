/*
 * Base for every tutorial popup. On Start it swaps label fonts for the current language, plays the
 * open-window sound and pauses time through TheStar. Update unlocks continuing once 0.3 s of real
 * time has passed, using realtimeSinceStartup, which Time.timeScale does not affect. Pressed then
 * resumes time, runs the subclass End and destroys the popup.
 */
using UnityEngine;

public abstract class TutorialInterface : MonoBehaviour 
{
    public int m_index;
    public GameObject m_continueBtn;

    private float m_enableContinueTime = 0.3f;
    private float m_startTime;
    private bool m_enableContinue;

    public void Pressed()
    {
        if (m_enableContinue)
        {
            // The flag is cleared first so that a second press before destruction cannot run End
            // twice.
            m_enableContinue = false;
            Resume();
            End();
            Suicide();
        }
    }

    public abstract void End();

    public void EnableContinue()
    {
        m_enableContinue = true;
    }

    public void Suicide()
    {
        Destroy(gameObject);
    }

    public void Pause()
    {
        TheStar.PauseTime();
    }

    public void Resume()
    {
        TheStar.ResumeTime();
    }

    private void Start()
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);

        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_openWindowSE);

        Pause();
        m_startTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        if (Time.realtimeSinceStartup - m_startTime > m_enableContinueTime)
        {
            if (!m_enableContinue)
            {
                EnableContinue();
            }
        }
    }
}
