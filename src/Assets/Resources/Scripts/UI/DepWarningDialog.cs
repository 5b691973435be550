/*
 * Runs a modal warning dialog: Show localizes fonts and fills both labels, then plays the expand
 * animation and unlocks input. Collapse and Expand toggle visibility through the same flag, while
 * Close locks input, collapses, and destroys the object 0.2 seconds later.
 */
using UnityEngine;

public class DepWarningDialog : MonoBehaviour
{
    public UILabel m_warningLabel;
    public UILabel m_downLoadNewVersionLabel;
    /// <summary>
    /// Gates the close button; false until Show or Expand runs, and false again once Collapse or
    /// Close starts.
    /// </summary>
    private bool m_enableOperation = false;
    public void Show()
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(this.gameObject);

        m_warningLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Dep_Warning");
        m_downLoadNewVersionLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Dep_Download_Btn");
        animation.Play("ExpandDialog");
        m_enableOperation = true;
    }

    public void OnDownloadButton()
    {
        Application.OpenURL("http://download.example/new-version");
    }

    private void OnCloseBtn()
    {
        if (m_enableOperation)
            Close();
    }

    public void Collapse()
    {
        animation.Play("CollapseDialog");
        m_enableOperation = false;
    }

    public void Expand()
    {
        animation.Play("ExpandDialog");
        m_enableOperation = true;
    }

    public void Close()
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
