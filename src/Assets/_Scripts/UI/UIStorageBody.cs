/*
 * Storage screen body: an equipment unit shows the characters' worn items and an inventory lists
 * stored items of the type picked by the tabs, both read from the save fetched in Initialize.
 * Tapping an inventory item opens an equip dialog and tapping a worn item opens an unequip dialog;
 * EquipItem and UnequipItem move items between storage and the displaying character, then
 * RefreshDisplay rebuilds both views. Initialize must run before Show, and tabs, input and the
 * tutorial check start only 0.6 s after Show.
 */
using UnityEngine;

public class UIStorageBody : MonoBehaviour
{
    Camp.OnUICloseDelegate      m_onUICloseDelegate = null;
    /// <summary>
    /// Fetched in Initialize; equip, unequip and tab switches all read or change it.
    /// </summary>
    SaveTrunk                   m_playerSaveTrunk = null;
    bool                        m_enableOperation = false;

    public  UIInventory         m_uiInventory;
    public  UIEquipmentUnit     m_uiEquipmentUnit;
    public  UIInvTabs           m_invTabs;
    public  UILabel            m_weaponTabLabel;
    public  UILabel            m_armorTabLabel;
    public  UILabel            m_trinketTabLabel;
    public  UISwipeDetector     m_swipeDector;

    public  delegate void       ShowEquipItemDialogDelegate(Equipment eq);
    /// <summary>
    /// The open equip dialog, cleared in OnComparingItemClose; unequip dialogs are not tracked.
    /// </summary>
    UIItemDialog                m_showingEquipItemDialog = null;

    public void Initialize()
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);

        m_weaponTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General,  GameDef.UsingLanguage, "uitab_weapon");
        m_armorTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General,    GameDef.UsingLanguage, "uitab_armor");
        m_trinketTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General,  GameDef.UsingLanguage, "uitab_trinket");
        
        m_playerSaveTrunk = SLWiz.GetSave();
        // Initial Equipment Unit
        m_uiEquipmentUnit.Setup(m_playerSaveTrunk.m_characterList, ShowUnequipItemDialog, OnDisplayingCharacterChanged);

        // Initial Inventory
        m_uiInventory.SetDisplayEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Weapon), ShowEquipItemDialog, m_uiEquipmentUnit.DisplayingCharacter());

        // Set Callback
        m_invTabs.SetOnTabSwitchDelegate(InvTabSwitch);
        // A right swipe goes through OnCloseButton, so it is ignored while input is disabled.
        m_swipeDector.SetOnSwipeRightDelegate(OnCloseButton);
    }

    public void RefreshDisplay()
    {
        // Also plays the tab sound, since InvTabSwitch plays it on every call.
        InvTabSwitch(m_invTabs.CurrentTabIndex());
        m_uiEquipmentUnit.Setup(m_playerSaveTrunk.m_characterList, ShowUnequipItemDialog, OnDisplayingCharacterChanged);
    }
    
    void OnDisplayingCharacterChanged()
    {
        // The inventory is rebuilt for the new character, and an open equip dialog's button is
        // enabled only if that character may equip its item.
        InvTabSwitch(m_invTabs.CurrentTabIndex());
        if (m_showingEquipItemDialog != null)
            m_showingEquipItemDialog.SetFunctionButtonActive(m_uiEquipmentUnit.DisplayingCharacter().IsLegalToEquip(m_showingEquipItemDialog.DisplayingEquipment()));
    }

    void ShowEquipItemDialog(Equipment eq)
    {
        // A new dialog is created on every tap at local x 78, while unequip dialogs go to x -78.5,
        // so the two sit on opposite sides.
        GameObject itemDialogObject = Instantiate(Resources.Load(ResourcePath.ItemDialogTomeObject)) as GameObject;
        itemDialogObject.transform.parent = this.transform;
        itemDialogObject.transform.localPosition = new Vector3(78f, 0f, -5f);
        NGUITools.AddChild(itemDialogObject);

        m_showingEquipItemDialog = itemDialogObject.GetComponent<UIItemDialog>();
        if (m_showingEquipItemDialog != null)
        {
            // The label passed is the equip text only when the displaying character may equip eq,
            // else empty; the next line then sets the display text to the equip text either way.
            m_showingEquipItemDialog.ShowEquipment(eq, EquipItem, OnComparingItemClose, m_uiEquipmentUnit.DisplayingCharacter().IsLegalToEquip(eq) == true ? Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "equipment_equip") : string.Empty, false, true);
            m_showingEquipItemDialog.SetFunctionButtonDisplayText(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "equipment_equip"));

            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_openTomeSE);
        }


        // Cleared again by EquipItem on success or when the dialog closes.
        m_uiEquipmentUnit.SetComparingEquipment(eq);
    }
    void ShowUnequipItemDialog(Equipment eq)
    {
        GameObject itemDialogObject = Instantiate(Resources.Load(ResourcePath.ItemDialogTomeObject)) as GameObject;
        itemDialogObject.transform.parent = this.transform;
        itemDialogObject.transform.localPosition = new Vector3(-78.5f, 0f, -6f);
        NGUITools.AddChild(itemDialogObject);

        UIItemDialog itemDialog = itemDialogObject.GetComponent<UIItemDialog>();
        if (itemDialog != null)
        {
            itemDialog.ShowEquipment(eq, UnequipItem, OnUnequipItemDialogClose, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "equipment_unequip"), false,true);

            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_openTomeSE);
        }
    }

    /// <summary>
    /// Returns false with the warning sound if the displaying character may not equip eq. Otherwise
    /// a worn item of the same type is first put back into storage by its ID and addition ID and
    /// removed, eq is set, and eq is deleted from storage by m_indexInSave; the view is then
    /// refreshed.
    /// </summary>
    public bool EquipItem(Equipment eq)
    {
        SoundSpecific ss = Hermes.GetSoundSpecific();

        // Can equip
        if (m_uiEquipmentUnit.DisplayingCharacter().IsLegalToEquip(eq) == true)
        {
            Ekho.PlaySound(ss.m_equipSE);

            if (m_uiEquipmentUnit.DisplayingCharacter().IsEquipping(eq.m_eqType) == true)
            {
                // The IDs are read while the old item is still worn; RemoveEquipment follows.
                m_playerSaveTrunk.AddEquipmentToStorage(m_uiEquipmentUnit.DisplayingCharacter().EquipmentID(eq.m_eqType), m_uiEquipmentUnit.DisplayingCharacter().EquipmentAdditionID(eq.m_eqType));
                m_uiEquipmentUnit.DisplayingCharacter().RemoveEquipment(eq.m_eqType);
            }

            m_uiEquipmentUnit.DisplayingCharacter().SetEquipment(eq);
            m_playerSaveTrunk.DeleteEquipmentFromStorage(eq.m_indexInSave);

            m_uiEquipmentUnit.UnSetComparingEquipment();
            RefreshDisplay();

            return true;
        }
        // Cannot
        else
        {
            Ekho.PlaySound(ss.m_WarnSE);
            return false;
        }
    }

    public bool UnequipItem(Equipment eq)
    {
        // Acts only if something of eq's type is worn; the item put back into storage is built
        // from the worn slot's IDs, not from eq. Returns false silently otherwise.
        if (m_uiEquipmentUnit.DisplayingCharacter().IsEquipping(eq.m_eqType) == true)
        {
            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_equipSE);

            m_playerSaveTrunk.AddEquipmentToStorage(m_uiEquipmentUnit.DisplayingCharacter().EquipmentID(eq.m_eqType), m_uiEquipmentUnit.DisplayingCharacter().EquipmentAdditionID(eq.m_eqType));
            m_uiEquipmentUnit.DisplayingCharacter().RemoveEquipment(eq.m_eqType);

            RefreshDisplay();

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Index 0 lists weapons, 1 armor and 2 trinkets; any other index keeps the current list but
    /// still plays the sound.
    /// </summary>
    public void InvTabSwitch(int index)
    {
        SoundSpecific ss = Hermes.GetSoundSpecific();
        Ekho.PlaySound(ss.m_tabPressSE);

        switch (index)
        {
            case 0:
                m_uiInventory.SetDisplayEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Weapon), ShowEquipItemDialog, m_uiEquipmentUnit.DisplayingCharacter());
                break;
            case 1:
                m_uiInventory.SetDisplayEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Armor), ShowEquipItemDialog, m_uiEquipmentUnit.DisplayingCharacter());
                break;
            case 2:
                m_uiInventory.SetDisplayEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Trinket), ShowEquipItemDialog, m_uiEquipmentUnit.DisplayingCharacter());
                break;
        }
    }

    public void Show(Camp.OnUICloseDelegate onUICloseDelegate)
    {
        m_onUICloseDelegate = onUICloseDelegate;
        animation.Play("HideScrollCover");
        // Tabs, input and the tutorial check start 0.6 s after the cover begins to open.
        Invoke("EnableOperation", 0.6f);
    }

    public void Hide()
    {
        animation.Play("ShowScrollCover");
        Invoke("CallOnStorageCloseDelegate", 0.3f);
    }

    void CheckAndRunTuto()
    {
        TutoHelper.CheckAndRunTutorial(13);
    }

    void EnableOperation()
    {
        m_invTabs.SetEnable(true);
        m_enableOperation = true;
        // Runs on every enable, that is once per Show.
        CheckAndRunTuto();
    }

    void DisableOperation()
    {
        m_enableOperation = false;
    }

    void OnCloseButton()
    {
        if (m_enableOperation)
        {
            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_closeButtonPressSE);
            
            DisableOperation();
            Hide();
        }
    }

    void CallOnStorageCloseDelegate()
    {
        if (m_onUICloseDelegate != null)
            m_onUICloseDelegate();
    }

    void OnComparingItemClose()
    {
        SoundSpecific ss = Hermes.GetSoundSpecific();
        Ekho.PlaySound(ss.m_closeTomeSE);
        
        m_uiEquipmentUnit.UnSetComparingEquipment();

        // Stops OnDisplayingCharacterChanged from touching a closed dialog.
        m_showingEquipItemDialog = null;
    }
    void OnUnequipItemDialogClose()
    {
        SoundSpecific ss = Hermes.GetSoundSpecific();
        Ekho.PlaySound(ss.m_closeTomeSE);
    }
}
