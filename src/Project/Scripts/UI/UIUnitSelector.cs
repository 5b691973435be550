/*
 * Show keeps only the save characters whose m_arenaFormationPos is -1, starts at the first of them
 * and shows its animation, localized name and level. The arrow buttons step through that list, and
 * the select button passes the shown character's unit ID to the callback. The list and the index
 * are rebuilt on each Show, so the position from a previous visit is not kept.
 */
using UnityEngine;

using System.Collections.Generic;


// this class lets the player pick one of the characters not yet in the formation
public class UIUnitSelector : MonoBehaviour
{
    public delegate void OnUnitSelectDelegate(string unitID);
    private OnUnitSelectDelegate m_onUnitSelect;

    public tk2dSpriteAnimator m_characterSprite;
    public UILabel m_characterName;
    public UILabel m_characterLevel;
    public GameObject m_leftArrowBtn;
    public GameObject m_rightArrowBtn;

    private List<SaveCharacter> m_availableCharacters = new List<SaveCharacter>();
    private int m_displayingIndex = 0;

    public void Show(List<SaveCharacter> saveCharacters, OnUnitSelectDelegate onUnitSelect)
    {
        m_onUnitSelect = onUnitSelect;

        // A new list, so the caller's list is not changed and entries from the last Show are
        // dropped.
        m_availableCharacters = new List<SaveCharacter>();
        foreach (SaveCharacter sc in saveCharacters)
        {
            // A position of -1 keeps the character in the list; any other value leaves it out.
            if (sc.m_arenaFormationPos == -1)
            {
                m_availableCharacters.Add(sc);
            }
        }
        m_displayingIndex = 0;

        gameObject.SetActive(true);
        DisplayCurrentIndexCharacter();
        RefreshArrows();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void DisplayCurrentIndexCharacter()
    {
        SaveCharacter sc = m_availableCharacters[m_displayingIndex];

        m_characterSprite.Play(sc.m_unitID);
        m_characterName.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, GameDef.UsingLanguage, sc.m_unitID + "_name");
        m_characterLevel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + sc.Level().ToString();
    }

    private void RefreshArrows()
    {
        // With 3 characters, index 0 shows only the right arrow, 1 shows both, and 2 shows only
        // the left; with 1 character neither shows.
        m_leftArrowBtn.SetActive(m_displayingIndex > 0);
        m_rightArrowBtn.SetActive(m_displayingIndex < m_availableCharacters.Count - 1);
    }


    #region Button

    private void OnLeftArrow()
    {
        // The bounds check repeats the arrow visibility rule, so a press while an arrow is hidden
        // changes nothing and plays no sound.
        if (m_displayingIndex > 0)
        {
            m_displayingIndex--;
            DisplayCurrentIndexCharacter();
            RefreshArrows();

            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_tabPressSE);
        }
    }

    private void OnRightArrow()
    {
        if (m_displayingIndex < m_availableCharacters.Count - 1)
        {
            m_displayingIndex++;
            DisplayCurrentIndexCharacter();
            RefreshArrows();

            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_tabPressSE);
        }
    }

    private void OnSelectBtn()
    {
        // Selecting does not hide the selector; the callback decides what follows.
        if (m_onUnitSelect != null)
        {
            m_onUnitSelect(m_availableCharacters[m_displayingIndex].m_unitID);
        }
    }

    private void OnCloseButton()
    {
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_closeWindowSE);

        Hide();
    }

    #endregion

}
