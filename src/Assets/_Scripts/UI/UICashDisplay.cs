using UnityEngine;

// The player's cash shown in the camp; every menu that spends or earns cash sets the new value.
public class UICashDisplay : MonoBehaviour
{
    public UILabel m_cashLabel;

    /// <summary>
    /// Hidden from the start; a menu calls Show when it needs the cash shown.
    /// </summary>
    void Awake()
    {
        Hide();
    }

    public void SetDisplayValue(int value)
    {
        m_cashLabel.text = value.ToString();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
