/*
 * Fills an achievement popup with an icon, title, body text and an optional reward, then plays the
 * open-window sound and the ExpandDialog animation. Show stores both callbacks. The close button
 * runs Close. The reward button runs the reward callback first and then Close. Close plays the
 * close sound, runs the close callback, starts CollapseDialog and destroys the object 0.2 seconds
 * later through Invoke.
 */
using UnityEngine;

public class UIAchievementDialog : MonoBehaviour 
{
    public delegate void OnCloseDelegate();
    public delegate void OnGetRewardDelegate();

    private OnCloseDelegate m_onCloseDelegate = null;
    private OnGetRewardDelegate m_onGetRewardDelegate = null;

    public tk2dSprite m_iconSprite;
    public UILabel m_titleTextMesh;
    public UILabel m_contentTextMesh;

    public UILabel m_rewardAmountTextMesh;

    public GameObject m_primeBodyObject;
    public GameObject m_subBodyObject;

    /// <summary>
    /// The main body sits at the origin when there is no reward. It is raised 20 units on y while
    /// the reward section is active.
    /// </summary>
    private Vector3 m_primeNoRewardPos = new Vector3(0, 0, 0);
    private Vector3 m_primeHasRewardPos = new Vector3(0, 20, 0);

    public void Show(string iconSpriteName, string titleString, string contentString, bool hasReward, int rewardAmount, OnCloseDelegate onCloseDelegate, OnGetRewardDelegate onGetRewardDelegate)
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);

        m_onCloseDelegate = onCloseDelegate;
        m_onGetRewardDelegate = onGetRewardDelegate;

        m_iconSprite.SetSprite(iconSpriteName);
        m_titleTextMesh.text = titleString;
        m_contentTextMesh.text = contentString;

        // The amount text is written whether or not hasReward is set; only the sub body's active
        // state changes.
        m_rewardAmountTextMesh.text = rewardAmount.ToString();
        if (hasReward)
        {
            m_primeBodyObject.transform.localPosition = m_primeHasRewardPos;
            m_subBodyObject.SetActive(true);
        }
        else
        {
            m_primeBodyObject.transform.localPosition = m_primeNoRewardPos;
            m_subBodyObject.SetActive(false);
        }

        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_openWindowSE);

        animation.Play("ExpandDialog");
    }

    private void OnCloseButton()
    {
        Close();
    }

    private void Close()
    {
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_closeWindowSE);

        if (m_onCloseDelegate != null)
        {
            m_onCloseDelegate();
        }

        animation.Play("CollapseDialog");
        // The 0.2 second delay lets the collapse animation run before Sucide destroys the whole
        // dialog object.
        Invoke("Sucide", 0.2f);
    }

    private void Sucide()
    {
        Destroy(gameObject);
    }

    private void OnGetRewardButton()
    {
        if (m_onGetRewardDelegate != null)
        {
            m_onGetRewardDelegate();
        }
        Close();
    }
}
