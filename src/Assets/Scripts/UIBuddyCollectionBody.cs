/*
 * Drives a buddy collection screen with four tabs (status, arts, lore, aspect) over the player's
 * saved characters. Initialize localizes the tab labels and hands the save's character list to the
 * selector. It also routes tab, selection and swipe-right callbacks back into this class. Show
 * plays the cover animation and only sets m_enableOperation after 0.4 seconds; every tab,
 * selection and close handler checks that flag. Tab and character changes both read the selector's
 * current character and refill whichever panel the tab index picks. The skill upgrade and reset
 * handlers edit the same SaveCharacter objects the selector shows, save them and rebuild the skill
 * panel.
 */
using UnityEngine;

public class UIBuddyCollectionBody : MonoBehaviour
{
	/// <summary>
	/// Set by Show and run after the closing delay in Hide; it may be null, which
	/// CallOnStorageCloseDelegate checks.
	/// </summary>
	private Camp.OnUICloseDelegate m_onUICloseDelegate;
	public UIBuddyTabs m_buddyTabs;
	public UIBuddySelector m_buddySelector;
	public UIBuddyInfo m_buddyInfo;
	public UIBuddySkill m_buddySkill;
	public UIBuddyBio m_buddyBio;
	public UIBuddyAspect m_buddyAspect;
	public UILabel m_statusTabLabel;
	public UILabel m_artsTabLabel;
	public UILabel m_loreTabLabel;
	public UILabel m_aspectTabLabel;
	/// <summary>
	/// Fetched in Initialize; its m_characterList is the list the selector indexes, so the
	/// selector's index also picks entries here.
	/// </summary>
	private SaveTrunk m_playerSaveTrunk;
	/// <summary>
	/// False until EnableOperation runs after the opening delay, and false again once closing
	/// starts; handlers ignore input while it is false.
	/// </summary>
	private bool m_enableOperation;
	/// <summary>
	/// Supplied by Show and updated in OnResetSkillsLevel, so Show must run before a reset can be
	/// requested.
	/// </summary>
	private UICashDisplay m_cashDisplay;
	public UISwipeDetector m_swipeDector;
	/// <summary>
	/// Must run before Show; DisplayingCharacter is read right away, so the save's character list
	/// needs at least one entry.
	/// </summary>
	public void Initialize()
	{
		LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(base.gameObject);
		m_statusTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "uitab_status");
		m_artsTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "uitab_arts");
		m_loreTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "uitab_lore");
		m_aspectTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "uitab_aspect");
		this.m_playerSaveTrunk = SLWiz.GetSave();
		this.m_buddySelector.Setup(this.m_playerSaveTrunk.m_characterList, new UIBuddySelector.OnDisplayingCharacterChangedDelegate(this.OnSelectBuddyChange));
		this.m_buddyTabs.SetOnTabSwitchDelegate(new UIBuddyTabs.OnTabSwitchDelegate(this.OnTabSwitch));
		// Opens on the status panel, the same panel that tab index 0 shows.
		this.m_buddyInfo.Show();
		this.RefreshBuddyInfo(this.m_buddySelector.DisplayingCharacter());
		this.m_buddyAspect.Initialize();
		// A swipe right acts like the close button, including its m_enableOperation check.
		m_swipeDector.SetOnSwipeRightDelegate(new UISwipeDetector.OnSwipeRight(OnCloseButton));
	}
	public void Show(Camp.OnUICloseDelegate onUICloseDelegate, UICashDisplay cashDisplay)
	{
		this.m_onUICloseDelegate = onUICloseDelegate;
		this.m_cashDisplay = cashDisplay;
		// Input stays ignored for 0.4 s while the cover animation plays.
		base.animation.Play("HideScrollCover");
		base.Invoke("EnableOperation", 0.4f);
	}
	public void Hide()
	{
		// Hide does not clear m_enableOperation itself; OnCloseButton does that before calling it.
		this.animation.Play("ShowScrollCover");
		base.Invoke("CallOnStorageCloseDelegate", 0.3f);
	}
	private void CheckAndRunTuto()
	{
		TutoHelper.CheckAndRunTutorial(16);
	}
	/// <summary>
	/// Invoked by name from Show; it enables the tabs and input, then runs the tutorial check.
	/// </summary>
	private void EnableOperation()
	{
		this.m_buddyTabs.SetEnable(true);
		this.m_enableOperation = true;
		this.CheckAndRunTuto();
	}
	private void DisableOperation()
	{
		this.m_enableOperation = false;
	}
	/// <summary>
	/// Clearing the flag before Hide means a repeated press or swipe during the 0.3 s close delay
	/// is ignored, so the close delegate is scheduled only once per close.
	/// </summary>
	private void OnCloseButton()
	{
		if (this.m_enableOperation)
		{
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_closeButtonPressSE);
			this.DisableOperation();
			this.Hide();
		}
	}
	/// <summary>
	/// Invoked by name from Hide after its 0.3 s delay.
	/// </summary>
	private void CallOnStorageCloseDelegate()
	{
		if (this.m_onUICloseDelegate != null)
		{
			this.m_onUICloseDelegate();
		}
	}
	/// <summary>
	/// Indices 0 to 3 map to status, arts, lore and aspect. Each case shows one panel, hides the
	/// other three and fills the shown panel from the selector's current character. Any other index
	/// only plays the tab sound.
	/// </summary>
	private void OnTabSwitch(int index)
	{
		if (this.m_enableOperation)
		{
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_tabPressSE);
			switch (index)
			{
			case 0:
				this.m_buddyInfo.Show();
				this.RefreshBuddyInfo(this.m_buddySelector.DisplayingCharacter());
				this.m_buddySkill.Hide();
				this.m_buddyBio.Hide();
				this.m_buddyAspect.Hide();
				break;
			case 1:
				this.m_buddyInfo.Hide();
				this.m_buddySkill.Setup(this.m_buddySelector.DisplayingCharacter());
				// The skill panel gets callbacks into this class for raising either skill level or
				// resetting both.
				this.m_buddySkill.Show(new UIBuddySkill.OnUpgradeTechLevel(this.OnUpgradeTechLevel), new UIBuddySkill.OnUpgradeSpellLevel(this.OnUpgradeSpellLevel), new UIBuddySkill.OnResetLevel(this.OnResetSkillsLevel));
				this.m_buddyBio.Hide();
				this.m_buddyAspect.Hide();
				break;
			case 2:
				this.m_buddyInfo.Hide();
				this.m_buddySkill.Hide();
				this.m_buddyBio.Show();
				// The bio text key is the unit ID plus "_bio", looked up in the Unit string
				// category.
				this.m_buddyBio.SetBioText(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, GameDef.UsingLanguage, this.m_buddySelector.DisplayingCharacter().m_unitID + "_bio"));
				this.m_buddyAspect.Hide();
				break;
			case 3:
				this.m_buddyInfo.Hide();
				this.m_buddySkill.Hide();
				this.m_buddyBio.Hide();
				this.m_buddyAspect.Show();
				this.m_buddyAspect.Set(this.m_buddySelector.DisplayingCharacter().m_unitID);
				break;
			}
		}
	}
	/// <summary>
	/// Called by the selector after its index moves; only the panel of the current tab is
	/// refreshed, and the other panels are refilled on the next tab switch.
	/// </summary>
	private void OnSelectBuddyChange(SaveCharacter sc)
	{
		if (this.m_enableOperation)
		{
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_tabPressSE);
			switch (this.m_buddyTabs.CurrentTabIndex())
			{
			case 0:
				this.RefreshBuddyInfo(sc);
				break;
			case 1:
				this.m_buddySkill.Setup(sc);
				break;
			case 2:
				this.m_buddyBio.Show();
				this.m_buddyBio.SetBioText(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, GameDef.UsingLanguage, this.m_buddySelector.DisplayingCharacter().m_unitID + "_bio"));
				break;
			case 3:
				this.m_buddyAspect.Set(this.m_buddySelector.DisplayingCharacter().m_unitID);
				break;
			}
		}
	}
	/// <summary>
	/// GameDef.CurrentLevelByExp turns the character's experience into an index into
	/// m_unitLevelDataList. An equipment slot whose ID is null or empty stays null, which
	/// UIBuddyInfo shows as an empty slot.
	/// </summary>
	private void RefreshBuddyInfo(SaveCharacter sc)
	{
		UnitData unitData = Hermes.GetUnitData(sc.m_unitID);
		UnitLevelData unitLevelData = unitData.m_unitLevelDataList[GameDef.CurrentLevelByExp(sc.m_experience)];
		Weapon weapon = null;
		if (!string.IsNullOrEmpty(sc.WeaponID()))
		{
			WeaponData weaponData = Hermes.GetWeaponData(sc.WeaponID());
			WeaponAdditionData weaponAdditionData = Hermes.GetWeaponAdditionData(sc.WeaponAdditionID());
			weapon = new Weapon(weaponData, weaponAdditionData);
		}
		Armor armor = null;
		if (!string.IsNullOrEmpty(sc.ArmorID()))
		{
			ArmorData armorData = Hermes.GetArmorData(sc.ArmorID());
			ArmorAdditionData armorAdditionData = Hermes.GetArmorAdditionData(sc.ArmorAdditionID());
			armor = new Armor(armorData, armorAdditionData);
		}
		Trinket trinket = null;
		if (!string.IsNullOrEmpty(sc.TrinketID()))
		{
			TrinketData trinketData = Hermes.GetTrinketData(sc.TrinketID());
			TrinketAdditionData trinketAdditionData = Hermes.GetTrinketAdditionData(sc.TrinketAdditionID());
			trinket = new Trinket(trinketData, trinketAdditionData);
		}
		this.m_buddyInfo.SetDisplayStats(unitData, unitLevelData, armor, weapon, trinket, sc.m_experience);
	}
	private void OnUpgradeTechLevel()
	{
		// Indexing m_characterList with the selector's index works because the selector's Setup
		// received this same list.
		SaveCharacter saveCharacter = this.m_playerSaveTrunk.m_characterList[this.m_buddySelector.DisplayingCharacterIndex()];
		// A level is spent only when UnspentSkillLevel is above zero; otherwise nothing happens,
		// not even a sound.
		if (saveCharacter.UnspentSkillLevel() > 0)
		{
			saveCharacter.m_skillALevel++;
			saveCharacter.Save();
			// Rerunning Setup redraws the skill panel from the saved character.
			this.m_buddySkill.Setup(saveCharacter);
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_upgradeSuccessSE);
		}
	}
	private void OnUpgradeSpellLevel()
	{
		SaveCharacter saveCharacter = this.m_playerSaveTrunk.m_characterList[this.m_buddySelector.DisplayingCharacterIndex()];
		if (saveCharacter.UnspentSkillLevel() > 0)
		{
			saveCharacter.m_skillBLevel++;
			saveCharacter.Save();
			this.m_buddySkill.Setup(saveCharacter);
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_upgradeSuccessSE);
		}
	}
	/// <summary>
	/// The fee is GameDef.ResetSkillFee of the level minus one, so a level 5 character is charged
	/// ResetSkillFee(4). After the cash check, cash is deducted, saved and shown before both skill
	/// levels return to 1 and the character is saved.
	/// </summary>
	private void OnResetSkillsLevel()
	{
		SaveCharacter saveCharacter = this.m_playerSaveTrunk.m_characterList[this.m_buddySelector.DisplayingCharacterIndex()];
		if (this.m_playerSaveTrunk.Cash() >= GameDef.ResetSkillFee(saveCharacter.Level() - 1))
		{
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_upgradeSuccessSE);
			Notify.Show("notify_reset_skill_success", false);
			this.m_playerSaveTrunk.SubCash(GameDef.ResetSkillFee(saveCharacter.Level() - 1));
			this.m_playerSaveTrunk.SaveCash();
			this.m_cashDisplay.SetDisplayValue(this.m_playerSaveTrunk.Cash());
			saveCharacter.m_skillALevel = 1;
			saveCharacter.m_skillBLevel = 1;
			saveCharacter.Save();
			this.m_buddySkill.Setup(saveCharacter);
		}
		else
		{
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_WarnSE);
			Notify.Show("notify_not_enough_cash", false);
		}
	}
}
