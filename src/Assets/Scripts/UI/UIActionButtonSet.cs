/*
 * Holds one UIUnitActionButtons entry per unit and returns its skill or combat item buttons by
 * unit and button index. It can also hide every entry at once.
 */
using UnityEngine;

public class UIActionButtonSet : MonoBehaviour 
{
    public UIUnitActionButtons[] m_unitActionButtons;

    /// <summary>
    /// Both indices are plain array indices, so an out-of-range value throws.
    /// </summary>
    public UISkillButton GetUISkillButton(int unitIndex, int buttonIndex)
    {
        return m_unitActionButtons[unitIndex].m_skillButtons[buttonIndex];
    }

    public UICombatItemButton GetUICombatButton(int unitIndex, int buttonIndex)
    {
        return m_unitActionButtons[unitIndex].m_combatItemButtons[buttonIndex];
    }

    public void HideAll()
    {
        foreach (UIUnitActionButtons unitActionButton in m_unitActionButtons)
        {
            unitActionButton.Hide();
        }
    }
}
