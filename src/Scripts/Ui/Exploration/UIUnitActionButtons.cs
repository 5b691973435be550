/*
 * Holds a unit's skill and combat item buttons. It hides the panel by moving it to x 10000 rather
 * than deactivating it, and starts hidden from Awake. Drop forwards to every button.
 */
using UnityEngine;

public class UIUnitActionButtons : MonoBehaviour
{
    public UISkillButton[] m_skillButtons;
    public UICombatItemButton[] m_combatItemButtons;
        
    Vector3 m_showPosition = new Vector3(0.0f, 0.0f, 0.0f);
    Vector3 m_hidePosition = new Vector3(10000.0f, 0.0f, 0.0f);
    
    void Awake()
    {
        Hide();
    }
    
    public void Show()
    {
        transform.localPosition = m_showPosition;
    }
    
    public void Hide()
    {
        transform.localPosition = m_hidePosition;
    }
    
    public void Drop()
    {
        foreach(UISkillButton button in m_skillButtons)
        {
            button.Drop();
        }
                
        foreach(UICombatItemButton button in m_combatItemButtons)
        {
            button.Drop();
        }
    }
}
