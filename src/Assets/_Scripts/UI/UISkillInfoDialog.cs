/*
 * Dialog that fills its icon and labels, plays an expand animation and destroys itself once
 * closed.
 */
using UnityEngine;

public class UISkillInfoDialog : MonoBehaviour
{
    public delegate void OnCloseDelegate();
    /// <summary>
    /// Stored by Show and called on each close button press.
    /// </summary>
    OnCloseDelegate m_onCloseDelegate;

    public  tk2dSprite      m_iconSprite;
    public  UILabel        m_lvText;
    public  UILabel        m_descText;
    public  UILabel        m_propertyText;
    public  UILabel        m_closeBtnText;

    public void Show(string iconSpriteName, string levelString, string descString, string propertyString, string buttonText, OnCloseDelegate onCloseDelegate)
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);
        m_onCloseDelegate = onCloseDelegate;
        
        m_iconSprite.SetSprite(iconSpriteName);
        m_lvText.text = levelString;
        m_descText.text = descString;
        m_propertyText.text = propertyString;
        m_closeBtnText.text = buttonText;

        animation.Play("ExpandDialog");
    }

    void OnCloseButton()
    {
        SoundSpecific ss = Hermes.GetSoundSpecific();
        Ekho.PlaySound(ss.m_closeWindowSE);

        // The caller is notified before the collapse starts, while the dialog still exists.
        if (m_onCloseDelegate != null)
            m_onCloseDelegate.Invoke();

        animation.Play("CollapseDialog");
        // Destruction waits 0.2 s for CollapseDialog; Invoke calls Sucide by name, so the spelling
        // must stay as it is.
        Invoke("Sucide", 0.2f);
    }

    void Sucide()
    {
        GameObject.Destroy(this.gameObject);
    }
}
