/*
 * Shows one of three loot popups (cash, experience or equipment) for a few seconds, starting with
 * all three hidden. Cash and experience replace each other, and both are ignored while the
 * equipment popup is visible. Equipment hides whichever of the other two is showing. Each display
 * call cancels the pending hide for its popup before rescheduling it, so repeated calls extend the
 * display instead of stacking timers. The Set methods only fill labels and the icon and broadcast
 * Refresh; they do not show anything.
 */
using UnityEngine;

public class UIArenaLootDisplay : MonoBehaviour 
{
    public GameObject m_displayCashObject;
    public UILabel m_value;

    public tk2dSprite m_eqIcon;
    public GameObject m_displayEqObject;
    public UILabel m_eqName;

    public GameObject m_displayExpObject;
    public UILabel m_exp;

    /// <summary>
    /// All three popups share this value as the number of seconds they stay visible before their
    /// scheduled hide runs.
    /// </summary>
    private float m_keepDisplayTime = 4.0f;

    private void Start()
    {
        HideCash();
        HideEq();
        HideExp();
    }

    public void DisplayCashLootForAWhile()
    {
        // don't display cash and exp gain when Eq is on display
        if (m_displayEqObject.activeInHierarchy == false)
        {
            CancelInvoke("HideExp");
            HideExp();

            CancelInvoke("HideCash");
            ShowCash();
            Invoke("HideCash", m_keepDisplayTime);
        }
    }

    public void DisplayExpLootForAWhile()
    {
        // don't display cash and exp gain when Eq is on display
        if (m_displayEqObject.activeInHierarchy == false)
        {
            CancelInvoke("HideCash");
            HideCash();

            CancelInvoke("HideExp");
            ShowExp();
            Invoke("HideExp", m_keepDisplayTime);
        }
    }

    public void DisplayEqLootForAWhile()
    {
        if (m_displayCashObject.activeInHierarchy)
        {
            CancelInvoke("HideCash");
            HideCash();
        }

        if (m_displayExpObject.activeInHierarchy)
        {
            CancelInvoke("HideExp");
            HideExp();
        }

        CancelInvoke("HideEq");
        ShowEq();
        Invoke("HideEq", m_keepDisplayTime);
    }

    public void SetCashValue(int value)
    {
        m_value.text = value.ToString();
        NGUITools.Broadcast("Refresh");
    }

    public void SetExp(int exp)
    {
        // For example, exp 25 gives the text "Exp +25".
        m_exp.text = "Exp +" + exp;
        NGUITools.Broadcast("Refresh");
    }

    public void SetEqInfo(string spriteName, string eqNameStr, Color nameColor)
    {
        m_eqIcon.SetSprite(spriteName);
        m_eqName.text = eqNameStr.ToString();
        m_eqName.color = nameColor;
        NGUITools.Broadcast("Refresh");
    }

    public Vector3 GetIconWorldPosition()
    {
        // Returns the cash popup's world position even while that popup is hidden.
        return m_displayCashObject.transform.position;
    }

    private void ShowCash()
    {
        m_displayCashObject.SetActive(true);
    }

    private void HideCash()
    {
        m_displayCashObject.SetActive(false);
    }

    private void ShowExp()
    {
        m_displayExpObject.SetActive(true);
    }

    private void HideExp()
    {
        m_displayExpObject.SetActive(false);
    }

    private void ShowEq()
    {
        m_displayEqObject.SetActive(true);
    }

    private void HideEq()
    {
        m_displayEqObject.SetActive(false);
    }
}
