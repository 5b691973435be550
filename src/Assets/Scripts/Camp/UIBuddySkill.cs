/*
 * Drives a skill panel for one saved character with two skills, a tech skill read from
 * m_skillALevel and a spell skill read from m_skillBLevel. Setup fills icons, names and level
 * labels from string keys built from the unit ID, and decides which upgrade and reset buttons
 * appear. Show then stores three callbacks, and each button opens a confirm dialog whose right
 * button runs the matching callback, while any other button only plays a close sound. The level
 * change itself happens in those callbacks, so Setup must be called again to redraw the panel
 * afterwards.
 */
using UnityEngine;

public class UIBuddySkill : MonoBehaviour 
{
	/// <summary>
	/// Caller-supplied actions run only after the player confirms in a dialog; this class never
	/// changes skill levels itself.
	/// </summary>
	public delegate void OnUpgradeTechLevel();
	public delegate void OnUpgradeSpellLevel();
	public delegate void OnResetLevel();
	
	/// <summary>
	/// Set by Show and null until then; each confirm handler checks for null before invoking.
	/// </summary>
	private OnUpgradeTechLevel m_onUpgradeTechLevel = null;
	private OnUpgradeSpellLevel m_onUpgradeSpellLevel = null;
	private OnResetLevel m_onResetLevel = null;
	
	public tk2dSprite m_techIcon;
	public UILabel m_techLevel;
	public UILabel m_techName;
	public UILabel m_techUpgradeBtnText;
	public GameObject m_techUpgradeBtnObj;
	
	public tk2dSprite m_spellIcon;
	public UILabel m_spellLevel;
	public UILabel m_spellName;
	public UILabel m_spellUpgradeBtnText;
	public GameObject m_spellUpgradeBtnObj;
	
	public UILabel m_availableSkillPoint;
	
	public UILabel m_resetBtnText;
	public GameObject m_resetObj;
	public UILabel m_resetValue;
	
	/// <summary>
	/// Set by Setup and read by every button handler, so Setup must run before any button is
	/// pressed.
	/// </summary>
	private SaveCharacter m_saveCharacterRef = null;

	/// <summary>
	/// Rebuilds all labels and button visibility from the character's current state; it can be
	/// called again after a level change to redraw the panel.
	/// </summary>
	public void Setup(SaveCharacter sc)
	{
		m_saveCharacterRef = sc;
		
		// Sprite and string keys are "009", the unit ID and a suffix: "01" picks the tech skill
		// and "02" the spell skill, with an "a" added for the icon and "_name" for the name key.
		string iconName = "009"+sc.m_unitID+"01a";
		m_techIcon.SetSprite(iconName);
		// Level label is the localized "level" word, ": " and the number, for example "Level: 3"
		// when m_skillALevel is 3.
		m_techLevel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + ": " + sc.m_skillALevel.ToString();
		string nameKey = "009"+sc.m_unitID+"01_name";
		m_techName.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, nameKey);
		
		m_techUpgradeBtnText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "upgrade");
		
		iconName = "009"+sc.m_unitID+"02a";
		m_spellIcon.SetSprite(iconName);
		m_spellLevel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + ": " + sc.m_skillBLevel.ToString();
		nameKey = "009"+sc.m_unitID+"02_name";
		m_spellName.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, nameKey);
		
		m_spellUpgradeBtnText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "upgrade");
		
		// Unspent points decide whether either upgrade button can show at all.
		int unSpentSkillPoint = sc.UnspentSkillLevel();

		// The points label reads the same in both branches; only the button visibility differs.
		if(unSpentSkillPoint >0)	
		{
			m_availableSkillPoint.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "available_upgrade") + ": " +  unSpentSkillPoint.ToString();
			
			// Each upgrade button needs both a spare point and a level below
			// GameDef.MaxSkillLevel, so a maxed skill hides its button even when points remain.
			if(sc.m_skillALevel < GameDef.MaxSkillLevel)	
				m_techUpgradeBtnObj.SetActive(true);
			else
				m_techUpgradeBtnObj.SetActive(false);

			if(sc.m_skillBLevel < GameDef.MaxSkillLevel)	
				m_spellUpgradeBtnObj.SetActive(true);
			else
				m_spellUpgradeBtnObj.SetActive(false);

		}
		else
		{
			m_availableSkillPoint.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "available_upgrade") + ": " + unSpentSkillPoint.ToString();
			m_techUpgradeBtnObj.SetActive(false);
			m_spellUpgradeBtnObj.SetActive(false);
		}

		// Reset is offered only when at least one skill is above level 1, for example tech 1 and
		// spell 2 shows it, while both at 1 hides it.
		if(sc.m_skillALevel > 1 || sc.m_skillBLevel >1)
		{
			m_resetBtnText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "reset"); 
	        // The fee comes from the character level minus one, for example Level() 5 asks
	        // ResetSkillFee for 4; OnResetSkillBtn uses the same formula, so the label and the
	        // confirm text agree.
	        m_resetValue.text = GameDef.ResetSkillFee(sc.Level() - 1).ToString();
			m_resetObj.SetActive(true);
		}
		else
		{
			m_resetObj.SetActive(false);			
		}				
	}
	
	/// <summary>
	/// Callbacks are replaced on every Show, so an earlier caller's callbacks are dropped.
	/// </summary>
	public void Show(OnUpgradeTechLevel onUpgradeTechLevel, OnUpgradeSpellLevel onUpgradeSpellLevel, OnResetLevel onResetLevel)
	{
		m_onUpgradeTechLevel = onUpgradeTechLevel;
		m_onUpgradeSpellLevel = onUpgradeSpellLevel;
		m_onResetLevel = onResetLevel;
		
		gameObject.SetActive(true);

        // Tutorial number 18 is checked each time the panel opens.
        TutoHelper.CheckAndRunTutorial(18);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Opens the upgrade confirm dialog as a child of this panel, showing the current and next tech
	/// level side by side.
	/// </summary>
	private void OnUpgradeTechBtn()
	{
		// A new dialog instance is made on every press; this class keeps no reference to it.
		GameObject confirmObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.UpgradeConfirmDialogObjectName))	as GameObject;
		confirmObj.transform.parent = transform;
		confirmObj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
		NGUITools.AddChild(confirmObj);
		UIUpgradeConfirmDialog confirmDialog = confirmObj.GetComponent<UIUpgradeConfirmDialog>();
		if(confirmDialog != null)
		{
			string ID = "009"+m_saveCharacterRef.m_unitID+"01";
			// Unlike the Setup label, these texts have no ": " between the word and the number.
			string srcText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveCharacterRef.m_skillALevel.ToString();	
			string dstText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + (m_saveCharacterRef.m_skillALevel+1).ToString();					
			
			// Property text is fetched for the current level and for level + 1 so the dialog can
			// compare them.
			string srcProperty = PropertyStrHelper.GetSkillProperty(GameDef.UsingLanguage, ID,m_saveCharacterRef.m_skillALevel);
			string dstProperty = PropertyStrHelper.GetSkillProperty(GameDef.UsingLanguage, ID,(m_saveCharacterRef.m_skillALevel+1));

			// The left button is "close" and the right is "upgrade"; ConfirmUpgradeTech gets the
			// pressed button type.
			confirmDialog.Show(ID+"a",srcText, dstText, srcProperty, dstProperty, false, 0, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close"), Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "upgrade"), ConfirmUpgradeTech);
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_openWindowSE);
		}		
	}
	
	/// <summary>
	/// Only the right button invokes the tech upgrade callback; any other button type just plays
	/// the close sound.
	/// </summary>
	private void ConfirmUpgradeTech(UIUpgradeConfirmDialog.ButtonType btnType)
	{
		if(btnType == UIUpgradeConfirmDialog.ButtonType.ButtonTypeRight)
		{
			if(m_onUpgradeTechLevel !=null)
			{
				m_onUpgradeTechLevel();
			}
		}
		else
		{
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_closeWindowSE);
		}
	}
	
	/// <summary>
	/// Same flow as OnUpgradeTechBtn, but keyed by suffix "02" and m_skillBLevel, and confirmed
	/// through ConfirmUpgradeSpell.
	/// </summary>
	private void OnUpgradeSpellBtn()
	{
		GameObject confirmObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.UpgradeConfirmDialogObjectName))	as GameObject;
		confirmObj.transform.parent = transform;
		confirmObj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
		NGUITools.AddChild(confirmObj);
		UIUpgradeConfirmDialog confirmDialog = confirmObj.GetComponent<UIUpgradeConfirmDialog>();
		if(confirmDialog != null)
		{
			string ID = "009"+m_saveCharacterRef.m_unitID+"02";
			string srcText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveCharacterRef.m_skillBLevel.ToString();	
			string dstText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + (m_saveCharacterRef.m_skillBLevel+1).ToString();					
			
			string srcProperty = PropertyStrHelper.GetSkillProperty(GameDef.UsingLanguage, ID,m_saveCharacterRef.m_skillBLevel);
			string dstProperty = PropertyStrHelper.GetSkillProperty(GameDef.UsingLanguage, ID,(m_saveCharacterRef.m_skillBLevel+1));
			
			confirmDialog.Show(ID+"a", srcText, dstText, srcProperty, dstProperty, false, 0, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close"), Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "upgrade"), ConfirmUpgradeSpell);
			
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_openWindowSE);		
		}		
	}
	
	/// <summary>
	/// Only the right button invokes the spell upgrade callback; any other button plays the close
	/// sound.
	/// </summary>
	private void ConfirmUpgradeSpell(UIUpgradeConfirmDialog.ButtonType btnType)
	{
		if(btnType == UIUpgradeConfirmDialog.ButtonType.ButtonTypeRight)
		{
			if(m_onUpgradeSpellLevel !=null)
			{
				m_onUpgradeSpellLevel();
			}
		}
		else
		{
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_closeWindowSE);
		}
	}

	/// <summary>
	/// Opens a select dialog asking to confirm a skill reset, with the fee written in parentheses.
	/// </summary>
	private void OnResetSkillBtn()
	{
		GameObject selectObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog"))	as GameObject;
		// This dialog is parented to the main camera rather than to the panel, at z 700 in camera
		// space.
		selectObj.transform.parent = Camera.main.transform;
		selectObj.transform.localPosition = new Vector3(0.0f, 0.0f, 700.0f);
		NGUITools.AddChild(selectObj);
		SelectDialog selectDialog = selectObj.GetComponent<SelectDialog>();
		if(selectDialog != null)
		{
			string confirmStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "confirm_skill_reset");
         	confirmStr += "(";
         	// Text is assembled as the localized prompt, "(", the fee, the localized coin unit and
         	// ")".
         	confirmStr += GameDef.ResetSkillFee(m_saveCharacterRef.Level() - 1).ToString();
         	confirmStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "coin_unit");
		    confirmStr += ")";

            string leftBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close");
			string rightBtnStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "reset");	
			selectDialog.Show(confirmStr,leftBtnStr,rightBtnStr,ResetSkill);
			
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_openWindowSE);
		}		
	}

	/// <summary>
	/// Right button ("reset") runs the reset callback; the left "close" button only plays the close
	/// sound.
	/// </summary>
	private void ResetSkill(SelectDialog.ButtonType btnType)
	{
		if(btnType == SelectDialog.ButtonType.ButtonTypeRight)
		{
			if(m_onResetLevel !=null)
			{
				m_onResetLevel();
			}
		}
		else
		{
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_closeWindowSE);
		}
	}
	
	/// <summary>
	/// Opens an info dialog for the tech skill with name, current level, description and property
	/// text; it has a close button and no callback.
	/// </summary>
	private void OnShowTechInfo()
	{
		GameObject infoObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.SkillInfoDialogObjectName))	as GameObject;
		infoObj.transform.parent = transform;
		infoObj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
		NGUITools.AddChild(infoObj);
		UISkillInfoDialog infoDialog = infoObj.GetComponent<UISkillInfoDialog>();
		if(infoDialog != null)
		{
			// Keys "_name" and "_desc" are looked up in the Skill string category, and the icon
			// uses the ID with "a" added.
			string ID = "009"+m_saveCharacterRef.m_unitID + "01";
			
			string title = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, ID + "_name");
			title += " | ";
			title += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveCharacterRef.m_skillALevel.ToString();
			string description = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, ID + "_desc");
			string property = PropertyStrHelper.GetSkillProperty(GameDef.UsingLanguage, ID,m_saveCharacterRef.m_skillALevel);

			infoDialog.Show(ID+"a", title, description, property, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close"), null);
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_openWindowSE);		
		}
	}
	
	/// <summary>
	/// Same as OnShowTechInfo but for the spell skill, using suffix "02" and m_skillBLevel.
	/// </summary>
	private void OnShowSpellInfo()
	{
		GameObject infoObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.SkillInfoDialogObjectName))	as GameObject;
		infoObj.transform.parent = transform;
		infoObj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
		NGUITools.AddChild(infoObj);
		UISkillInfoDialog infoDialog = infoObj.GetComponent<UISkillInfoDialog>();
		if(infoDialog != null)
		{
			string ID = "009"+m_saveCharacterRef.m_unitID + "02";
			
			string title = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, ID + "_name");
			title += " | ";
			title += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveCharacterRef.m_skillBLevel.ToString();
			string description = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, ID + "_desc");
			string property = PropertyStrHelper.GetSkillProperty(GameDef.UsingLanguage, ID,m_saveCharacterRef.m_skillBLevel);
			
			infoDialog.Show(ID+"a", title, description, property, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close"), null);
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_openWindowSE);		
		}
	}
}
