/*
 * Keeps a list of team characters and an index into it. Setup, the arrow handlers and the two
 * compare setters all lead into DisplayCurrentIndexCharacter, which rebuilds the worn equipment
 * from the character's save IDs and refreshes the sprite, name, grids and stats. Setup must run
 * before anything is displayed, because displaying reads the list at the index. Setup does not
 * reset the index, so it keeps pointing at the same position in the new list.
 */
using UnityEngine;
using System.Collections.Generic;

// one character of the team with its worn equipment and its stats, switched with the arrows;
// a comparing equipment shows the stats it would bring
public class UIEquipmentUnit : MonoBehaviour
{
    /// <summary>
    /// Fired only after an arrow press actually moves to another character, so the owner can
    /// refresh whatever depends on the displayed one.
    /// </summary>
    public  delegate void       OnDisplayingCharacterChangedDelegate();

    OnDisplayingCharacterChangedDelegate        m_onDisplayingCharacterChangedDelegate = null;
    UIStorageBody.ShowEquipItemDialogDelegate   m_showEquipItemDialogDelegate = null;
    List<SaveCharacter>                         m_saveCharacters = new List<SaveCharacter>();
    /// <summary>
    /// Index into m_saveCharacters; the arrow handlers keep it between 0 and Count - 1.
    /// </summary>
    int                                         m_displayingIndex = 0;
    /// <summary>
    /// Changed only through SetComparingEquipment and UnSetComparingEquipment, each of which
    /// redraws at once so the stats match it.
    /// </summary>
    Equipment                                   m_comparingEquipment = null;

    public  tk2dSpriteAnimator      m_characterSprite;
    public  UILabel                m_characterName;
    public  UIInvGrid               m_weaponGrid;
    public  UIInvGrid               m_armorGrid;
    public  UIInvGrid               m_trinketGrid;
    public  UIEquipmentUnitStats    m_stats;
    public  GameObject              m_leftArrowBtn;
    public  GameObject              m_rightArrowBtn;

    public void Setup(List<SaveCharacter> saveCharacters, UIStorageBody.ShowEquipItemDialogDelegate showEquipItemDialogDelegate, OnDisplayingCharacterChangedDelegate onDisplayingCharacterChangedDelegate)
    {
        m_saveCharacters = saveCharacters;
        m_showEquipItemDialogDelegate = showEquipItemDialogDelegate;
        m_onDisplayingCharacterChangedDelegate = onDisplayingCharacterChangedDelegate;

        DisplayCurrentIndexCharacter();
        RefreshArrows();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public SaveCharacter DisplayingCharacter()
    {
        // Indexes the list directly, so an empty list or an index past its end throws here.
        return m_saveCharacters[m_displayingIndex];
    }

    public void SetComparingEquipment(Equipment eq)
    {
        m_comparingEquipment = eq;
        DisplayCurrentIndexCharacter();
    }

    public void UnSetComparingEquipment()
    {
        m_comparingEquipment = null;
        DisplayCurrentIndexCharacter();
    }

    void DisplayCurrentIndexCharacter()
    {
        SaveCharacter sc = DisplayingCharacter();
        UnitData unitData = Hermes.GetUnitData(sc.m_unitID);
        // The level computed from experience is used directly as an index, so the level data list
        // needs an entry for every level that CurrentLevelByExp can return; for example, level 3
        // reads entry 3.
        UnitLevelData unitLevelData = unitData.m_unitLevelDataList[GameDef.CurrentLevelByExp(sc.m_experience)];

        Weapon weapon = null;
        // Equipment objects are built anew on every redraw from the data and addition IDs; an
        // empty ID means the slot is empty, so that grid is cleared.
        if (!string.IsNullOrEmpty(sc.WeaponID()))
            weapon = new Weapon(Hermes.GetWeaponData(sc.WeaponID()), Hermes.GetWeaponAdditionData(sc.WeaponAdditionID()));
        Armor armor = null;
        if (!string.IsNullOrEmpty(sc.ArmorID()))
            armor = new Armor(Hermes.GetArmorData(sc.ArmorID()), Hermes.GetArmorAdditionData(sc.ArmorAdditionID()));
        Trinket trinket = null;
        if (!string.IsNullOrEmpty(sc.TrinketID()))
            trinket = new Trinket(Hermes.GetTrinketData(sc.TrinketID()), Hermes.GetTrinketAdditionData(sc.TrinketAdditionID()));

        m_characterSprite.Play(sc.m_unitID);
        m_characterName.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, GameDef.UsingLanguage, sc.m_unitID + "_name");

        DisplayGrid(m_weaponGrid, weapon);
        DisplayGrid(m_armorGrid, armor);
        DisplayGrid(m_trinketGrid, trinket);

        // The six-argument overload is used only while a comparison is set, so the stats can
        // include the compared item.
        if (m_comparingEquipment != null)
            m_stats.SetDisplayStats(unitData, unitLevelData, armor, weapon, trinket, m_comparingEquipment);
        else
            m_stats.SetDisplayStats(unitData, unitLevelData, armor, weapon, trinket);
    }

    void DisplayGrid(UIInvGrid grid, Equipment eq)
    {
        if (eq != null)
            grid.SetDisplayingEquipment(eq, m_showEquipItemDialogDelegate);
        else
            grid.Clear();
    }

    void RefreshArrows()
    {
        // For example, with 3 characters, index 0 shows only the right arrow and index 2 shows
        // only the left arrow; with a single character both arrows are hidden.
        m_leftArrowBtn.SetActive(m_displayingIndex > 0);
        m_rightArrowBtn.SetActive(m_displayingIndex < m_saveCharacters.Count - 1);
    }

    void OnLeftArrow()
    {
        if (m_displayingIndex > 0)
        {
            m_displayingIndex--;
            DisplayCurrentIndexCharacter();
            RefreshArrows();

            // The callback is optional; Setup may pass null.
            if (m_onDisplayingCharacterChangedDelegate != null)
                m_onDisplayingCharacterChangedDelegate();
        }
    }

    void OnRightArrow()
    {
        if (m_displayingIndex < m_saveCharacters.Count - 1)
        {
            m_displayingIndex++;
            DisplayCurrentIndexCharacter();
            RefreshArrows();

            if (m_onDisplayingCharacterChangedDelegate != null)
                m_onDisplayingCharacterChangedDelegate();
        }
    }
}
