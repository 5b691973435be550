/*
 * Show fills every label from strings the caller supplies and stores one callback. Either button
 * reports its side to that callback, then collapses the dialog and destroys it 0.2 seconds later.
 */
using UnityEngine;

// shows an upgrade (current level -> next level) with its fee and asks to confirm it
public class UIUpgradeConfirmDialog : MonoBehaviour
{
    public tk2dSprite m_iconSprite;
    public UILabel m_srcText;
    public UILabel m_dstText;
    public UILabel m_srcPropertyText;
    public UILabel m_dstPropertyText;
    public GameObject m_feeObject;
    public UILabel m_feeText;
    public UILabel m_leftButtonText;
    public UILabel m_rightButtonText;

    public enum ButtonType
    {
        ButtonTypeLeft,
        ButtonTypeRight
    }

    /// <summary>
    /// Receives which button was pressed; what left and right mean is set by the caller through the
    /// button texts.
    /// </summary>
    public delegate void ButtonSelectDelegate(ButtonType buttonSelect);

    private ButtonSelectDelegate m_buttonSelectDelegate;

    public void Show(string iconSpriteName, string srcText, string dstText, string srcPropertyText, string dstPropertyText, bool showFee, int fee, string leftButtonText, string rightButtonText, ButtonSelectDelegate buttonSelectDelegate)
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(this.gameObject);

        m_iconSprite.SetSprite(iconSpriteName);
        m_srcText.text = srcText;
        m_dstText.text = dstText;
        m_srcPropertyText.text = srcPropertyText;
        m_dstPropertyText.text = dstPropertyText;
        m_feeObject.SetActive(showFee);
        // The fee text is written even when showFee hides its object.
        m_feeText.text = fee.ToString();
        m_leftButtonText.text = leftButtonText;
        m_rightButtonText.text = rightButtonText;
        m_buttonSelectDelegate = buttonSelectDelegate;
        animation.Play("ExpandDialog");
    }

    private void OnLeftButton()
    {
        if (m_buttonSelectDelegate != null)
        {
            // The callback runs before the collapse starts, while the dialog object still exists.
            m_buttonSelectDelegate(ButtonType.ButtonTypeLeft);
        }

        animation.Play("CollapseDialog");
        // Destruction is delayed so the collapse animation can play.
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

    private void Sucide()
    {
        Destroy(this.gameObject);
    }
}
