/*
 * Shows a two- or three-button choice dialog: Show localizes fonts, sets the texts, stores one
 * callback and plays the expand animation. Any button reports which one was pressed through that
 * callback, then collapses the dialog and destroys it 0.2 seconds later; Hide does the same
 * without reporting.
 */
using UnityEngine;

public class SelectDialog : MonoBehaviour
{
    public UILabel m_displayText;
    public UILabel m_leftButtonText;
    public UILabel m_midButtonText;
    public UILabel m_rightButtonText;
    public GameObject m_leftBtn;
    public GameObject m_midBtn;
    public GameObject m_rightBtn;

    /// <summary>
    /// Declared Left, Right, Mid, so the middle button has the highest underlying value (2).
    /// </summary>
    public enum ButtonType
    {
        ButtonTypeLeft,
        ButtonTypeRight,
        ButtonTypeMid
    }

    public delegate void ButtonSelectDelegate(ButtonType buttonSelect);

    private ButtonSelectDelegate m_buttonSelectDelegate;

    public void Show(string displayText, string leftButtonText, string rightButtonText, ButtonSelectDelegate buttonSelectDelegate)
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(this.gameObject);
        // The two-button overload hides the middle button; the three-button overload never
        // reactivates it, so there it shows only if it is already active.
        m_midBtn.SetActive(false);

        m_displayText.text = displayText;
        m_leftButtonText.text = leftButtonText;
        m_rightButtonText.text = rightButtonText;
        m_buttonSelectDelegate = buttonSelectDelegate;
        animation.Play("ExpandDialog");
    }

    public void Show(string displayText, string leftButtonText, string midButtonText, string rightButtonText, ButtonSelectDelegate buttonSelectDelegate)
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(this.gameObject);

        m_displayText.text = displayText;
        m_leftButtonText.text = leftButtonText;
        m_midButtonText.text = midButtonText;
        m_rightButtonText.text = rightButtonText;
        m_buttonSelectDelegate = buttonSelectDelegate;
        animation.Play("ExpandDialog");
    }

    public void Hide()
    {
        animation.Play("CollapseDialog");
        Invoke("Sucide", 0.2f);
    }

    /// <summary>
    /// The callback runs before the collapse starts, so it can act while the dialog is still alive;
    /// a null callback only skips the report.
    /// </summary>
    private void OnLeftButton()
    {
        if (m_buttonSelectDelegate != null)
        {
            m_buttonSelectDelegate(ButtonType.ButtonTypeLeft);
        }

        animation.Play("CollapseDialog");
        Invoke("Sucide", 0.2f);
    }

    private void OnMidButton()
    {
        if (m_buttonSelectDelegate != null)
        {
            m_buttonSelectDelegate(ButtonType.ButtonTypeMid);
        }

        animation.Play("CollapseDialog");
        Invoke("Sucide", 0.2f);
    }


    private void OnRightButton()
    {
        if (m_buttonSelectDelegate != null)
        {
            m_buttonSelectDelegate(ButtonType.ButtonTypeRight);
        }

        animation.Play("CollapseDialog");
        Invoke("Sucide", 0.2f);
    }

    /// <summary>
    /// Invoked by name after the collapse delay; destroying the GameObject removes the dialog and
    /// this component together.
    /// </summary>
    private void Sucide()
    { 
        Destroy(this.gameObject);
    }
}
