/*
 * SetCombatItem builds every sprite name from the item's ID plus a suffix: "a" for the up sprite,
 * "b" for down and "m" for the cool down mask, so an ID of "07" gives "07a", "07b" and "07m". Drop
 * puts "Empty" in all three and disables the button.
 */
using UnityEngine;

/// <summary>
/// A combat item's button in battle: its sprite, cool down mask and how many items the team carries.
/// </summary>
public class UICombatItemButton : MonoBehaviour
{
    public  tk2dButton      m_button;
    public  tk2dSprite      m_ButtonSprite;
    public  tk2dSprite      m_cdMask;
    public  tk2dTextMesh    m_itemCountText;
    CombatItem              m_combatItemRef = null;

    public void SetCD(float cd)
    {
        m_cdMask.renderer.material.SetFloat("_CutOff", cd);
    }

    public void SetCombatItem(CombatItem combatItem)
    {
        // The count text isn't set here, so callers set it with SetItemCount.
        m_combatItemRef = combatItem;
        m_ButtonSprite.SetSprite(combatItem.ID() + "a");
        m_button.buttonUpSprite = combatItem.ID() + "a";
        m_button.buttonDownSprite = combatItem.ID() + "b";
        // Needed after the names change, so the button shows the new up sprite.
        m_button.UpdateSpriteIds();

        m_button.enabled = true;

        m_cdMask.SetSprite(combatItem.ID() + "m");
        m_cdMask.renderer.material.SetFloat("_CutOff", 1.0f);
    }

    public void SetItemCount(int count)
    {
        m_itemCountText.text = count.ToString();
        m_itemCountText.Commit();
    }

    public void Drop()
    {
        m_combatItemRef = null;
        m_ButtonSprite.SetSprite("Empty");
        m_button.buttonUpSprite = "Empty";
        m_button.buttonDownSprite = "Empty";
        m_button.UpdateSpriteIds();

        m_button.enabled = false;

        m_cdMask.SetSprite("Empty");
        m_itemCountText.text = string.Empty;
        m_itemCountText.Commit();
    }

    void OnButtonPressed()
    {
        // Null after Drop, so a press on an empty slot casts nothing.
        if (m_combatItemRef != null)
            m_combatItemRef.Cast();
    }

    public void SetButtonColor(Color color)
    {
        m_ButtonSprite.color = color;
    }
}
