/*
 * Drives the formation screen: it draws each formation node from the player's saved data, and
 * turns node presses into removing a character or adding one. Adding goes through a unit selector
 * and, when more than one tactic type still has room, a choice dialog. Initial must run first,
 * because it stores the SaveTrunk reference and the two button callbacks and wires every node's
 * press to OnFormationNodePressed. The chosen unit ID and node index are held in fields until
 * OnTacticsSelected or the auto-assign branch writes them to the save. After each change
 * DisplayCurrentDeploy rebuilds the nodes and the level, capacity and upgrade labels, and presses
 * are ignored until EnableOperation is called.
 */
using UnityEngine;

using System;


// this class manages Formation arrangement display
public class UIFormationArrangement : MonoBehaviour
{
    /// <summary>
    /// Parameterless callbacks, so the owning screen decides what switching or upgrading means;
    /// this component only forwards the button press.
    /// </summary>
    public delegate void OnSwitchFormationBtnDelegate();
    public delegate void OnUpgradeFormationBtnDelegate();
    /// <summary>
    /// Set by Initial and allowed to be null; the button handlers check before invoking.
    /// </summary>
    private OnSwitchFormationBtnDelegate m_onSwitchFormationBtn;
    private OnUpgradeFormationBtnDelegate m_onUpgradeFormationBtn;

    /// <summary>
    /// A node's position in this array is its formation position, and DisplayCurrentDeploy indexes
    /// FormationSlots with the same index, so each slot array must have at least as many entries as
    /// there are nodes.
    /// </summary>
    public UIFormationNode[] m_nodes;
    public UIUnitSelector m_unitSelector;
    public tk2dSprite m_formationName;
    public UILabel m_buffDesc;
    public UILabel m_levelLabel;
    public UILabel m_levelDesc;
    public UILabel m_upgradeFee;
    public GameObject m_upgradeObj;


    // localized string
    public UILabel m_switchFormationBtnLabel;
    public UILabel m_upgradeFormationBtnLabel;
    
    /// <summary>
    /// Node index of the slot being filled. It is set when the selector opens and read when the
    /// unit is finally added, possibly after a dialog; it stays -1 until the first press opens the
    /// selector.
    /// </summary>
    private int m_currentSelectingNodeIndex = -1;
    /// <summary>
    /// Shared save state that every count, limit and change goes through. It is never null-checked,
    /// so Initial must run before Show or any press.
    /// </summary>
    private SaveTrunk m_playerSaveTrunkRef;

    /// <summary>
    /// False by default, so node presses do nothing until EnableOperation is called.
    /// </summary>
    private bool m_enableOperation = false;

    /// <summary>
    /// Map the dialog's buttons to tactic types and are set just before each dialog is shown. The
    /// two-button dialogs set only left and right, so the mid value keeps whatever the last
    /// three-button dialog stored.
    /// </summary>
    private UnitDefine.UnitTacticType m_tempLeftTacticType;
    private UnitDefine.UnitTacticType m_tempMidTacticType;
    private UnitDefine.UnitTacticType m_tempRightTacticType;
    /// <summary>
    /// Unit picked in the selector, held here because the tactic dialog's callback only receives
    /// the button that was pressed.
    /// </summary>
    private string m_tempCharacterWaitingForSelectDialog = string.Empty;

	/// <summary>
	/// Stores the save and callbacks, fills the two button labels once, and hooks up every node.
	/// </summary>
	public void Initial(SaveTrunk st, OnSwitchFormationBtnDelegate onSwitchFormationBtn, OnUpgradeFormationBtnDelegate onUpgradeFormationBtn)
    {
        m_playerSaveTrunkRef = st;

        m_onSwitchFormationBtn = onSwitchFormationBtn;
        m_onUpgradeFormationBtn = onUpgradeFormationBtn;

        // Labels are localized only here, using the language active at the time Initial runs.
        m_switchFormationBtnLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "formation_switch_btn");
        m_upgradeFormationBtnLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "formation_upgrade_btn");

        foreach(UIFormationNode node in m_nodes)
        {
            // Every node gets the same handler; the node supplies its own index when pressed.
            node.Initial(OnFormationNodePressed);
        }
    }

    public void Show()
    {
        // Activates before drawing so the deploy view reflects the save at the moment the screen
        // opens.
        gameObject.SetActive(true);

        // show deploy
        DisplayCurrentDeploy();

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles a press on a formation node: it tries removal first, and otherwise starts the add
    /// flow if the team has room.
    /// </summary>
    public void OnFormationNodePressed(int index)
    {
        if (m_enableOperation)
        {
            // Removal is attempted first. A true result counts as a removal: it plays the sound
            // and redraws, and the add flow is skipped.
            bool result = m_playerSaveTrunkRef.RemoveCharacterFromFormation(index);
            if (result)
            {
				SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
                Ekho.PlaySound(soundSpecific.m_removeCharacterFromFormationSE);
                DisplayCurrentDeploy();
            }
            else
            {
                // TeamCapacity is indexed by level minus one, so levels start at 1. Example: at
                // level 1 with TeamCapacity[0] = 3 and 3 members, the check fails and the
                // team-full warning is shown.
                if (m_playerSaveTrunkRef.MemberCountInFormation() < GameDef.TeamCapacity[m_playerSaveTrunkRef.FormationLevel()-1])
                {
                    // When every character is already placed, the press is silently ignored: no
                    // selector and no sound.
                    if (HasAvailableCharacter())
                    {
                        // The index must be stored before the selector opens, because
                        // OnSelectorNodeSelect and OnTacticsSelected read it later.
                        m_currentSelectingNodeIndex = index;
                        // The selector receives the full character list and reports the chosen
                        // unit ID back through OnSelectorNodeSelect.
                        m_unitSelector.Show(m_playerSaveTrunkRef.m_characterList, OnSelectorNodeSelect);

						SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
                        Ekho.PlaySound(soundSpecific.m_openWindowSE);                
                    }
                }
                else
                {
                    // The team is at capacity for this level, so a notice and a warning sound
                    // replace the selector.
                    Notify.Show("notify_team_full",false);
					SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
                    Ekho.PlaySound(soundSpecific.m_WarnSE);
                }
            }
        }
    }

    // call back delegate for character selected in the unit selector
    private void OnSelectorNodeSelect(string unitID)
    {
        // Stored first so OnTacticsSelected can still add this unit after the dialog closes.
        m_tempCharacterWaitingForSelectDialog = unitID;

        // The branches test which tactic types still have room, all limits indexed by level minus
        // one. All three free gives a three-button dialog; the pairs are then tried as
        // manual+semi, semi+auto and manual+auto; otherwise the unit is assigned directly.
        // Example: maxima 2/2/1 and counts 2/0/0 fail the first two tests and open the semi/auto
        // dialog.
        if (m_playerSaveTrunkRef.CurrentManualMemberCount() < GameDef.ManualMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] &&
            m_playerSaveTrunkRef.CurrentSemiAutoMemberCount() < GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] &&
            m_playerSaveTrunkRef.CurrentAutoMemberCount() < GameDef.AutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1])
        {
            // show dialog to let user choose unit control type
            GameObject selectDialogGameObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog")) as GameObject;
            // The dialog is parented to the main camera and placed 700 units along its local z so
            // it sits in front of the view.
            selectDialogGameObj.transform.parent = Camera.main.transform;
            selectDialogGameObj.transform.localPosition = new Vector3(0,0,700);

            // If the loaded prefab has no SelectDialog, nothing is shown or added, but the
            // selector is still hidden below.
            SelectDialog selectDialogTemp = selectDialogGameObj.GetComponent<SelectDialog>();
            if (selectDialogTemp != null)
            {
                string displayStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_displayText");
                displayStr += System.Environment.NewLine;
                displayStr += System.Environment.NewLine;

                displayStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_manual");
                // Remaining slots of each type are max minus current, appended as an integer.
                // Example: manual max 3 with 1 used appends "2".
                displayStr += (GameDef.ManualMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] - m_playerSaveTrunkRef.CurrentManualMemberCount());
                displayStr += System.Environment.NewLine;

                displayStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_semiAuto");
                displayStr += (GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] - m_playerSaveTrunkRef.CurrentSemiAutoMemberCount());
                displayStr += System.Environment.NewLine;

                displayStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_auto");
                displayStr += (GameDef.AutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] - m_playerSaveTrunkRef.CurrentAutoMemberCount());

                string leftBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "manual");
                string midBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "semiAuto");
                string rightBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "auto");

                // Left, mid and right map to Manual, SemiAuto and Auto, matching the button labels
                // built above.
                m_tempLeftTacticType = UnitDefine.UnitTacticType.Manual;
                m_tempMidTacticType = UnitDefine.UnitTacticType.SemiAuto;
                m_tempRightTacticType = UnitDefine.UnitTacticType.Auto;
                // Three-label overload; the pressed button comes back to OnTacticsSelected.
                selectDialogTemp.Show(displayStr, leftBtnStr, midBtnStr, rightBtnStr, OnTacticsSelected);

				SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
                Ekho.PlaySound(soundSpecific.m_openWindowSE);
            }
        }
        else if (m_playerSaveTrunkRef.CurrentSemiAutoMemberCount() < GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] &&
                 m_playerSaveTrunkRef.CurrentManualMemberCount() < GameDef.ManualMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1])
        {
            // show dialog to let user choose unit control type
            GameObject selectDialogGameObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog")) as GameObject;
            selectDialogGameObj.transform.parent = Camera.main.transform;
            selectDialogGameObj.transform.localPosition = new Vector3(0, 0, 700);

            SelectDialog selectDialogTemp = selectDialogGameObj.GetComponent<SelectDialog>();
            if (selectDialogTemp != null)
            {
                string displayStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_displayText");
                displayStr += System.Environment.NewLine;
                displayStr += System.Environment.NewLine;
                displayStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_manual");
                displayStr += (GameDef.ManualMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] - m_playerSaveTrunkRef.CurrentManualMemberCount());
                displayStr += System.Environment.NewLine;
                displayStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_semiAuto");
                displayStr += (GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] - m_playerSaveTrunkRef.CurrentSemiAutoMemberCount());

                string leftBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "manual");
                string rightBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "semiAuto");

                m_tempLeftTacticType = UnitDefine.UnitTacticType.Manual;
                m_tempRightTacticType = UnitDefine.UnitTacticType.SemiAuto;
                // Two-label overload: only left and right exist here, and they map to Manual and
                // SemiAuto.
                selectDialogTemp.Show(displayStr, leftBtnStr, rightBtnStr, OnTacticsSelected);

				SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
                Ekho.PlaySound(soundSpecific.m_openWindowSE);
            }
        }
        else if (m_playerSaveTrunkRef.CurrentAutoMemberCount() < GameDef.AutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] &&
                m_playerSaveTrunkRef.CurrentSemiAutoMemberCount() < GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1])
        {
            // show dialog to let user choose unit control type
            GameObject selectDialogGameObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog")) as GameObject;
            selectDialogGameObj.transform.parent = Camera.main.transform;
            selectDialogGameObj.transform.localPosition = new Vector3(0, 0, 700);

            SelectDialog selectDialogTemp = selectDialogGameObj.GetComponent<SelectDialog>();
            if (selectDialogTemp != null)
            {
                string displayStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_displayText");
                displayStr += System.Environment.NewLine;
                displayStr += System.Environment.NewLine;
                displayStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_semiAuto");
                displayStr += (GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] - m_playerSaveTrunkRef.CurrentSemiAutoMemberCount());
                displayStr += System.Environment.NewLine;
                displayStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_auto");
                displayStr += (GameDef.AutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] - m_playerSaveTrunkRef.CurrentAutoMemberCount());

                string leftBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "semiAuto");
                string rightBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "auto");

                // In this branch the left button means SemiAuto, so a Left press is not always
                // Manual; the temp fields carry the meaning.
                m_tempLeftTacticType = UnitDefine.UnitTacticType.SemiAuto;
                m_tempRightTacticType = UnitDefine.UnitTacticType.Auto;
                selectDialogTemp.Show(displayStr, leftBtnStr, rightBtnStr, OnTacticsSelected);

				SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
                Ekho.PlaySound(soundSpecific.m_openWindowSE);
            }
        }
        else if (m_playerSaveTrunkRef.CurrentAutoMemberCount() < GameDef.AutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] &&
                m_playerSaveTrunkRef.CurrentManualMemberCount() < GameDef.ManualMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1])
        {
            // show dialog to let user choose unit control type
            GameObject selectDialogGameObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog")) as GameObject;
            selectDialogGameObj.transform.parent = Camera.main.transform;
            selectDialogGameObj.transform.localPosition = new Vector3(0, 0, 700);

            SelectDialog selectDialogTemp = selectDialogGameObj.GetComponent<SelectDialog>();
            if (selectDialogTemp != null)
            {
                string displayStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_displayText");
                displayStr += System.Environment.NewLine;
                displayStr += System.Environment.NewLine;
                displayStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_manual");
                displayStr += (GameDef.ManualMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] - m_playerSaveTrunkRef.CurrentManualMemberCount());
                displayStr += System.Environment.NewLine;
                displayStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "character_selectDialog_auto");
                displayStr += (GameDef.AutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1] - m_playerSaveTrunkRef.CurrentAutoMemberCount());

                string leftBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "manual");
                string rightBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "auto");

                m_tempLeftTacticType = UnitDefine.UnitTacticType.Manual;
                m_tempRightTacticType = UnitDefine.UnitTacticType.Auto;
                selectDialogTemp.Show(displayStr, leftBtnStr, rightBtnStr, OnTacticsSelected);

				SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
                Ekho.PlaySound(soundSpecific.m_openWindowSE);
            }
        }
        else
        {
			// At most one type has room, so the unit is placed without asking. The first type with
			// room is used, in the order manual, semi-auto, auto. If none has room, nothing is
			// added, but the sound still plays and the view redraws.
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_addCharacterFromFormationSE);
            
            if (m_playerSaveTrunkRef.CurrentManualMemberCount() < GameDef.ManualMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1])
            {
                m_playerSaveTrunkRef.AddCharacterToFormation(unitID, m_currentSelectingNodeIndex, (int)(UnitDefine.UnitTacticType.Manual));
            }
            else if (m_playerSaveTrunkRef.CurrentSemiAutoMemberCount() < GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1])
            {
                m_playerSaveTrunkRef.AddCharacterToFormation(unitID, m_currentSelectingNodeIndex, (int)(UnitDefine.UnitTacticType.SemiAuto));
            }
            else if (m_playerSaveTrunkRef.CurrentAutoMemberCount() < GameDef.AutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1])
            {
                m_playerSaveTrunkRef.AddCharacterToFormation(unitID, m_currentSelectingNodeIndex, (int)(UnitDefine.UnitTacticType.Auto));
            }

            DisplayCurrentDeploy();
        }

        // The selector closes on every path; when a dialog was opened, that dialog now carries the
        // choice.
        m_unitSelector.Hide();

    }

    /// <summary>
    /// Adds the pending unit with the tactic type mapped to the pressed button. Any button other
    /// than Left or Mid is treated as the right one.
    /// </summary>
    private void OnTacticsSelected(SelectDialog.ButtonType buttonType)
    {
		SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_addCharacterFromFormationSE);
        
        // Hides the selector again; this path can be reached only through the dialog.
        m_unitSelector.Hide();
        
        if (buttonType == SelectDialog.ButtonType.ButtonTypeLeft)
        {
            // Tactic types are stored in the save as ints, so the enum is cast.
            m_playerSaveTrunkRef.AddCharacterToFormation(m_tempCharacterWaitingForSelectDialog, m_currentSelectingNodeIndex, (int)(m_tempLeftTacticType));
        }
        else if (buttonType == SelectDialog.ButtonType.ButtonTypeMid)
        {
            m_playerSaveTrunkRef.AddCharacterToFormation(m_tempCharacterWaitingForSelectDialog, m_currentSelectingNodeIndex, (int)(m_tempMidTacticType));
        }
        else
        {
            m_playerSaveTrunkRef.AddCharacterToFormation(m_tempCharacterWaitingForSelectDialog, m_currentSelectingNodeIndex, (int)(m_tempRightTacticType));
        }
        
        DisplayCurrentDeploy();
    }

    // display current formation deployment
    public void DisplayCurrentDeploy()
    {
        // FormationSlots, keyed by the current formation type, gives one usable flag per node
        // position.
        bool[] formationSlots = GameDef.FormationSlots[m_playerSaveTrunkRef.m_usingFormationType];
        for (int i = 0; i < m_nodes.Length; ++i)
        {
            // All nodes are cleared first, so a character removed from the save disappears from
            // the view.
            m_nodes[i].ClearNode();
            m_nodes[i].SetNodeUsable(formationSlots[i]);
        }

        foreach (SaveCharacter sc in m_playerSaveTrunkRef.m_characterList)
        {
            // -1 marks a character outside the formation. Positions at or beyond the node count
            // are skipped rather than indexed.
            if(sc.m_arenaFormationPos != - 1 && sc.m_arenaFormationPos < m_nodes.Length)
            {
                // The stored int tactic is cast back to the enum for display, together with the
                // character's party order.
                m_nodes[sc.m_arenaFormationPos].SetNode(sc.m_unitID, (UnitDefine.UnitTacticType)(sc.m_tactics), sc.m_arenaPartyOrder);
            }
        }

        // The sprite is looked up by the formation type's enum name.
        m_formationName.SetSprite(m_playerSaveTrunkRef.m_usingFormationType.ToString());
        // The buff text key is built from the type name, e.g. "formation_property_" followed by
        // that name.
        m_buffDesc.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Formation, GameDef.UsingLanguage, "formation_property_" + m_playerSaveTrunkRef.m_usingFormationType.ToString());
        string levelStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "formation_level");
        levelStr += ": "; 
        levelStr += "Lv";
        // Reads the raw m_formationLevel field here, while the limits elsewhere go through
        // FormationLevel().
        levelStr += m_playerSaveTrunkRef.m_formationLevel;

        m_levelLabel.text = levelStr;

        // Builds lines of the form label: current/max for the team total and for each tactic type.
        // Example: 3 members at capacity 5 gives "…: 3/5" on the first line.
        string formationDescStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "formation_total");
        formationDescStr += ": "; 
        formationDescStr += m_playerSaveTrunkRef.MemberCountInFormation().ToString();
        formationDescStr += "/";
        formationDescStr += GameDef.TeamCapacity[m_playerSaveTrunkRef.FormationLevel() - 1].ToString();
        formationDescStr += "\n";

        formationDescStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "manual");
        formationDescStr += ": ";
        formationDescStr += m_playerSaveTrunkRef.CurrentManualMemberCount().ToString();
        formationDescStr += "/";
        formationDescStr += GameDef.ManualMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1].ToString();
        formationDescStr += "\n";

        formationDescStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "semiAuto");
        formationDescStr += ": ";
        formationDescStr += m_playerSaveTrunkRef.CurrentSemiAutoMemberCount().ToString();
        formationDescStr += "/";
        formationDescStr += GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1].ToString();
        formationDescStr += "\n";

        formationDescStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "auto");
        formationDescStr += ": ";
        formationDescStr += m_playerSaveTrunkRef.CurrentAutoMemberCount().ToString();
        formationDescStr += "/";
        formationDescStr += GameDef.AutoMemberMaxCount[m_playerSaveTrunkRef.FormationLevel() - 1].ToString();

        m_levelDesc.text = formationDescStr;

        // The upgrade panel is shown only below the maximum level. The fee is indexed by level
        // minus one, so level 2 reads FormationUpgradeFee[1].
        if (m_playerSaveTrunkRef.FormationLevel() < GameDef.CurrentFormationMaxLevel)
        {
            m_upgradeObj.SetActive(true);
            m_upgradeFee.text = GameDef.FormationUpgradeFee[m_playerSaveTrunkRef.FormationLevel() - 1].ToString();
            // Sends a Refresh message through NGUI's broadcast, so other UI that listens for it
            // can update after the fee text changes.
            NGUITools.Broadcast("Refresh");
        }
        else
        {
            m_upgradeObj.SetActive(false);
        }

    }

    /// <summary>
    /// Returns true as soon as one character has position -1, meaning it is not placed; an empty
    /// list returns false.
    /// </summary>
    private bool HasAvailableCharacter()
    {
        foreach(SaveCharacter sc in m_playerSaveTrunkRef.m_characterList)
        {
            if(sc.m_arenaFormationPos == -1)
            {
                return true;
            }
        }

        return false;

    }

    /// <summary>
    /// Opens the gate checked in OnFormationNodePressed; DisableOperation closes it again.
    /// </summary>
    public void EnableOperation()
    {
        m_enableOperation = true;
    }
    
    public void DisableOperation()
    {
        m_enableOperation = false;
    }


    #region Button

    /// <summary>
    /// Forwards the switch button press to the owner's callback; when none was given, the press
    /// does nothing.
    /// </summary>
    private void OnSwitchFormationBtn()
    {
        if (m_onSwitchFormationBtn != null)
        {
            m_onSwitchFormationBtn();
        }

    }
    
    /// <summary>
    /// Forwards the upgrade press to the owner's callback. The upgrade itself and the redraw after
    /// it happen outside this component.
    /// </summary>
    private void OnUpgradeBtn()
    {
        if (m_onUpgradeFormationBtn != null)
        {
            m_onUpgradeFormationBtn();
        }
    }
    
    private void OnDescBtn()
    {
        
    }


    #endregion

}
