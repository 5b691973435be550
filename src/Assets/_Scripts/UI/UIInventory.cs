/*
 * Pages through an equipment list, one page per m_grids.Length items: the page index times the
 * grid count gives the first item shown. Passing a character makes each grid use its equip
 * display, while null makes it use the trade display. A new list keeps the current page, and
 * DisplayCurrentIndex steps it back when the list has shrunk; the arrows refresh after every
 * redraw.
 */
using UnityEngine;
using System.Collections.Generic;

// the equipment grids of the storage and the trader, a page of m_grids at a time
public class UIInventory : MonoBehaviour
{
    public  UIInvGrid[]     m_grids;
    public  GameObject      m_leftArrowBtn;
    public  GameObject      m_rightArrowBtn;

    List<Equipment>                             m_equipments = new List<Equipment>();
    UIStorageBody.ShowEquipItemDialogDelegate   m_showEquipItemDialogDelegate = null;
    SaveCharacter                               m_displayingCharacter = null;   // null: trade goods, no equip check
    /// <summary>
    /// This is a page index, not an item index.
    /// </summary>
    int                                         m_displayingIndex = 0;

    public void SetDisplayEquipments(List<Equipment> equipments, UIStorageBody.ShowEquipItemDialogDelegate showEquipItemDialogDelegate, SaveCharacter displayingCharacter)
    {
        m_equipments = equipments;
        m_showEquipItemDialogDelegate = showEquipItemDialogDelegate;
        m_displayingCharacter = displayingCharacter;

        DisplayCurrentIndex();
        RefreshArrows();
    }

    public void SetDisplayTradeEquipments(List<Equipment> equipments, UIStorageBody.ShowEquipItemDialogDelegate showEquipItemDialogDelegate)
    {
        SetDisplayEquipments(equipments, showEquipItemDialogDelegate, null);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void DisplayCurrentIndex()
    {
        // the list may have shrunk (sold, bought, equipped): step back to the last page that has items
        while (m_displayingIndex > 0 && m_displayingIndex * m_grids.Length >= m_equipments.Count)
            m_displayingIndex--;

        for (int i = 0; i < m_grids.Length; ++i)
        {
            // For example, with 6 grids, page 2 and grid 3, the item index is 6 * 2 + 3 = 15;
            // grids past the end of the list are cleared.
            int realIndex = m_grids.Length * m_displayingIndex + i;
            if (realIndex >= m_equipments.Count)
                m_grids[i].Clear();
            else if (m_displayingCharacter != null)
                m_grids[i].SetDisplayingEquipment(m_equipments[realIndex], m_showEquipItemDialogDelegate, m_displayingCharacter);
            else
                m_grids[i].SetDisplayingTradeEquipment(m_equipments[realIndex], m_showEquipItemDialogDelegate);
        }
    }

    void RefreshArrows()
    {
        m_leftArrowBtn.SetActive(m_displayingIndex > 0);
        // With 6 grids and 12 items, page 0 gives 6 < 12 and shows the arrow, while page 1 gives
        // 12 < 12 and hides it. An empty list hides both arrows.
        m_rightArrowBtn.SetActive((m_displayingIndex + 1) * m_grids.Length < m_equipments.Count);
    }

    void OnLeftArrow()
    {
        if (m_displayingIndex > 0)
        {
            m_displayingIndex--;
            DisplayCurrentIndex();
            RefreshArrows();

            // The tab sound plays only when the page actually changed.
            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_tabPressSE);
        }
    }

    void OnRightArrow()
    {
        if ((m_displayingIndex + 1) * m_grids.Length < m_equipments.Count)
        {
            m_displayingIndex++;
            DisplayCurrentIndex();
            RefreshArrows();

            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_tabPressSE);
        }
    }
}
