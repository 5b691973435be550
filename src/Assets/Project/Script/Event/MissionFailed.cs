/*
 * Plays the mission-failed animation and shows the continue button 1.5 seconds later. Pressing
 * continue runs the callback given to Play, then hides the button.
 */
using UnityEngine;

public class MissionFailed : MonoBehaviour
{
    public delegate void OnContinuePress();
    private OnContinuePress m_onContinuePress = null;

    public GameObject m_continueButton;

    public void Play(OnContinuePress onContinuePress)
    {
        m_onContinuePress = onContinuePress;
        animation.Play("ShowMissionFailed");
        Invoke("EnableContinue", 1.5f);
    }

    void EnableContinue()
    {
        m_continueButton.SetActive(true);
    }

    void OnContinueButton()
    {
        // With no callback from an earlier Play call, the press does nothing and the button stays
        // visible.
        if(m_onContinuePress != null)
        {
            m_onContinuePress();
            m_continueButton.SetActive(false);
        }
    }
}
