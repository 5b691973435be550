/*
 * Shows a language picker whose buttons each set the save's language, persist it, relocalize every
 * label in the scene and then notify the caller. The flag set by Show and cleared by Hide accepts
 * only the first press, and the object is destroyed 0.2 seconds after Hide.
 */
using UnityEngine;

public class LangSelectDialog : MonoBehaviour
{
    public delegate void OnLangSelectDone();

    /// <summary>
    /// Optional; a null callback is skipped after a selection, and closing without choosing never
    /// calls it.
    /// </summary>
    private OnLangSelectDone m_onLangSelectDone;

    private bool m_enableOperation = false;
    public void Show(OnLangSelectDone onLangSelectDone)
    {
        m_onLangSelectDone = onLangSelectDone;
        animation.Play("ExpandDialog");
        m_enableOperation = true;
    }

    /// <summary>
    /// Hide runs first so the flag blocks repeat taps; the callback still runs on this frame,
    /// before the delayed destroy, and sees the new language already saved and applied to labels.
    /// </summary>
    private void OnChtBtn()
    {
        if (m_enableOperation)
        {
            Hide();
            SLWiz.GetSave().SetUsingLanguage(GameDef.Language.cht);
            SLWiz.GetSave().SaveUsingLanguage();
            LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInSceneByUsingLanguage();
            if (m_onLangSelectDone != null)
                m_onLangSelectDone();
        }
    }

    private void OnChsBtn()
    {
        if (m_enableOperation)
        {
            Hide();
            SLWiz.GetSave().SetUsingLanguage(GameDef.Language.chs);
            SLWiz.GetSave().SaveUsingLanguage();
            LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInSceneByUsingLanguage();
            if (m_onLangSelectDone != null)
                m_onLangSelectDone();
        }
    }

    private void OnEnBtn()
    {
        if (m_enableOperation)
        {
            Hide();
            SLWiz.GetSave().SetUsingLanguage(GameDef.Language.en);
            SLWiz.GetSave().SaveUsingLanguage();            
            LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInSceneByUsingLanguage();
            if (m_onLangSelectDone != null)
                m_onLangSelectDone();
        }
    }

    private void OnJpnBtn()
    {
        if (m_enableOperation)
        {
            Hide();
            SLWiz.GetSave().SetUsingLanguage(GameDef.Language.jpn);
            SLWiz.GetSave().SaveUsingLanguage();
            LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInSceneByUsingLanguage();
            if (m_onLangSelectDone != null)
                m_onLangSelectDone();
        }
    }

    private void OnCloseBtn()
    {
        if (m_enableOperation)
        {
            Hide();
        }
    }

    /// <summary>
    /// Public, so callers can dismiss the dialog too; the 0.2 s Invoke lets the collapse animation
    /// play before Sucide destroys the object.
    /// </summary>
    public void Hide()
    {
        m_enableOperation = false;
        animation.Play("CollapseDialog");
        Invoke("Sucide", 0.2f);
    }

    private void Sucide()
    {
        Destroy(this.gameObject);
    }
}
