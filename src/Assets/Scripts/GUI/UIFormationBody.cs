/*
 * Runs the formation screen, where the player arranges the party, picks a formation type and buys
 * formation unlocks and upgrades. Initialize wires the arrangement and swipe detector to this
 * class, and Show opens the screen and later calls back the close delegate. Every button handler
 * first checks m_enableOperation. The cover animation clears that flag while it hides a panel
 * swap, and a delayed Invoke sets it again. Cash, formation level, unlocked types and the
 * formation in use are all read from the shared save trunk and written back to it.
 */
using UnityEngine;

public class UIFormationBody : MonoBehaviour 
{	
	/// <summary>
	/// Set by Show and called only by CallOnFormationCloseDelegate, after the close animation has
	/// had 0.4 seconds to play.
	/// </summary>
	private Camp.OnUICloseDelegate m_onUICloseDelegate;
	public UIFormationArrangement m_formationArrangement;
	public UIFormationSelector m_formationSelector;	
	
	private SaveTrunk m_playerSaveTrunk;
	
	/// <summary>
	/// Gate for every user action, including swipes and dialog-opening buttons. It is false until
	/// EnableOperation runs after Show's delay, and false again while the cover is animating.
	/// </summary>
	private bool m_enableOperation;	
	
	private UICashDisplay m_cashDisplay;
	
	public UISwipeDetector m_swipeDector;
	
	/// <summary>
	/// Remembers which locked formation the player pressed, so the unlock dialog's reply knows what
	/// to unlock. It stays -1 until a locked brick has been pressed.
	/// </summary>
	private int m_tempUnlockFormation = -1;
	
	/// <summary>
	/// Must run before Show, because Show and every handler use the save trunk and the arrangement
	/// set up here.
	/// </summary>
	public void Initialize(UICashDisplay cashDisplay)
	{
		LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);	
		
		m_playerSaveTrunk = SLWiz.GetSave();
		
		
		m_cashDisplay = cashDisplay;
		
		m_formationArrangement.Initial(m_playerSaveTrunk,
			new UIFormationArrangement.OnSwitchFormationBtnDelegate(ShowFormationSelector),
			new UIFormationArrangement.OnUpgradeFormationBtnDelegate(UpgradeFormation));
		
		// A right swipe goes through the same checks as the close button, so swiping cannot skip
		// the team-size rules.
		m_swipeDector.SetOnSwipeRightDelegate(new UISwipeDetector.OnSwipeRight(OnCloseButton));
	}	
	
	public void Show(Camp.OnUICloseDelegate onUICloseDelegate)
	{
		m_onUICloseDelegate = onUICloseDelegate;
		animation.Play("HideScrollCover");			
		
		// Invoke looks the method up by its name string, so renaming EnableOperation would quietly
		// stop the screen from ever accepting input.
		Invoke("EnableOperation", 0.6f);
		m_formationArrangement.Show();
		m_formationSelector.Hide();
	}
	
	private void CheckAndRunTuto()
	{
		TutoHelper.CheckAndRunTutorial(27);

	}
	
	private void EnableOperation()
	{
		m_enableOperation = true;
		m_formationArrangement.EnableOperation();		
		
		CheckAndRunTuto();
	}
	
	private void DisableOperation()
	{
		m_enableOperation = false;
		m_formationArrangement.DisableOperation();	
	}	

	/// <summary>
	/// Closing is refused in two cases. It is refused during chapter 1, section 1 while fewer than
	/// 3 members are placed, and it is refused when no character is placed at all. Otherwise the
	/// characters are saved and the screen closes.
	/// </summary>
	private void OnCloseButton()
	{
		if(!m_enableOperation)
		{
			return;
		}
		
		
		if((m_playerSaveTrunk.m_chapterProgress==1) && 
		   (m_playerSaveTrunk.m_sectionProgress==1)&& 
		    (m_playerSaveTrunk.MemberCountInFormation()<3))
		{
			Notify.Show("Notify_Join_Request_004", Hermes.LocalizedStringCatType.General, false);
			return;
		}
		
		if(!IsEmptyTeam())
		{
			SoundSpecific soundSpec = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpec.m_closeButtonPressSE);
			
			// Characters are saved before the close animation starts. Operations are disabled so a
			// second tap or swipe during the 0.4 second delay cannot save and close again.
			m_playerSaveTrunk.SaveCharacters();	
			DisableOperation();
			animation.Play("ShowScrollCover");	
			
			Invoke("CallOnFormationCloseDelegate", 0.4f);
		}
		else
		{
			SoundSpecific soundSpec = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpec.m_WarnSE);			
			
			Notify.Show("notify_at_least_one_character", false);		
		}
	}	
	
	private void CallOnFormationCloseDelegate()
	{
		if(m_onUICloseDelegate!=null)
		{
			m_onUICloseDelegate();
		}
	}
	
	/// <summary>
	/// A character counts as placed when m_arenaFormationPos is not -1. The method returns true
	/// only if every character is unplaced, which includes an empty character list.
	/// </summary>
	private bool IsEmptyTeam()
	{
		foreach(SaveCharacter saveCharacter in m_playerSaveTrunk.m_characterList)
		{
			if(saveCharacter.m_arenaFormationPos!=-1)
			{
				return false;
			}			
		}
		
		return true;
	}	
	
	
	/// <summary>
	/// Covers the screen first, then swaps the arrangement for the selector 0.4 seconds later,
	/// while the cover hides the change.
	/// </summary>
	private void ShowFormationSelector()
	{
		if(!m_enableOperation)
		{
			return;
		}
		
		SoundSpecific soundSpec = Hermes.GetSoundSpecific();
		Ekho.PlaySound(soundSpec.m_buttonPressSE);	
		
		FadeInCover();
		Invoke("FadeInToSelector", 0.4f);
	}
	
	/// <summary>
	/// FadeOutCover re-enables operations 0.2 seconds after the cover starts to lift.
	/// </summary>
	private void FadeInToSelector()
	{
		m_formationArrangement.Hide();
		m_formationSelector.Show(m_playerSaveTrunk, OnFormationSelectorBrickPress);
		
		FadeOutCover();
	}
	
	
	/// <summary>
	/// Builds and opens the upgrade confirmation dialog, comparing the current formation level's
	/// capacities with the next level's. The purchase itself happens in the ButtonType overload,
	/// which the dialog calls back.
	/// </summary>
	private void UpgradeFormation()
	{
		if(!m_enableOperation)
		{
			return;
		}		
		
		GameObject confirmDialogPrefab = Instantiate(Resources.Load(ResourcePath.SharePrefabPath+ResourcePath.UpgradeConfirmDialogObjectName)) as GameObject;
		confirmDialogPrefab.transform.parent = Camera.main.transform;
		// The dialog is parented to the main camera at local z 700, so it appears in front of the
		// camera whatever screen is open.
		confirmDialogPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, 700);
		
		
		UIUpgradeConfirmDialog upgradeConfirmDialog = confirmDialogPrefab.GetComponent<UIUpgradeConfirmDialog>();
		
		// If the prefab has no UIUpgradeConfirmDialog, the instantiated object stays in the scene,
		// but no text is set and no sound plays.
		if(upgradeConfirmDialog!=null)
		{
			
			string lvlText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "formation_level");
			lvlText+=": ";
			lvlText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level");
			lvlText+=m_playerSaveTrunk.m_formationLevel;
			
			
			string nextLvlText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "formation_level");
			nextLvlText+=": ";
			nextLvlText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level");
			nextLvlText+=(m_playerSaveTrunk.m_formationLevel+1);				
			
			
			string infoText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "formation_total");
			infoText+=": ";
			// The capacity tables are read at FormationLevel()-1 for the current level and at
			// FormationLevel() for the next one. For example, FormationLevel() 2 reads index 1 for
			// the current figures and index 2 for the next.
			infoText+=GameDef.TeamCapacity[m_playerSaveTrunk.FormationLevel()-1].ToString();
			infoText+=System.Environment.NewLine;
			infoText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "manual");
			infoText+=": ";
			infoText+=GameDef.ManualMemberMaxCount[m_playerSaveTrunk.FormationLevel()-1].ToString();
			infoText+=System.Environment.NewLine;
			infoText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "semiAuto");
			infoText+=": ";
			infoText+=GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunk.FormationLevel()-1].ToString();
			infoText+=System.Environment.NewLine;
			infoText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "auto");
			infoText+=": ";
			infoText+=GameDef.AutoMemberMaxCount[m_playerSaveTrunk.FormationLevel()-1].ToString();
			
			string nextInfoText =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "formation_total");
			nextInfoText+=": ";
			nextInfoText+=GameDef.TeamCapacity[m_playerSaveTrunk.FormationLevel()].ToString();
			nextInfoText+=System.Environment.NewLine;
			nextInfoText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "manual");
			nextInfoText+=": ";
			nextInfoText+=GameDef.ManualMemberMaxCount[m_playerSaveTrunk.FormationLevel()].ToString();
			nextInfoText+=System.Environment.NewLine;
			nextInfoText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "semiAuto");
			nextInfoText+=": ";
			nextInfoText+=GameDef.SemiAutoMemberMaxCount[m_playerSaveTrunk.FormationLevel()].ToString();
			nextInfoText+=System.Environment.NewLine;
			nextInfoText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "auto");
			nextInfoText+=": ";
			nextInfoText+=GameDef.AutoMemberMaxCount[m_playerSaveTrunk.FormationLevel()].ToString();						
			
			// The UpgradeFormation passed here binds to the ButtonType overload, because that is
			// the overload matching the dialog's callback type.
			upgradeConfirmDialog.Show("Empty",
			                          lvlText,
			                          nextLvlText,
				                      infoText,
				                      nextInfoText,
									  true,
									  GameDef.FormationUpgradeFee[m_playerSaveTrunk.FormationLevel()-1],
									  Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close"),
									  Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "upgrade"),
									  UpgradeFormation);		
			
			SoundSpecific soundSpec = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpec.m_openWindowSE);				
		}
	}

	/// <summary>
	/// 升级formation的dialog返回
	/// </summary>
	/// <param name="btnType">
	/// A <see cref="UIUpgradeConfirmDialog.ButtonType"/>
	/// </param>
	private void UpgradeFormation(UIUpgradeConfirmDialog.ButtonType btnType)
	{
		// Only the right button, labelled "upgrade", buys the upgrade. Any other button just plays
		// the close-window sound.
		if(btnType==UIUpgradeConfirmDialog.ButtonType.ButtonTypeRight)
		{
			// The fee is read at FormationLevel()-1 before the level is raised, so the price
			// charged is the current level's. Cash is checked again here because the dialog does
			// not block a purchase the player cannot afford.
			if(m_playerSaveTrunk.Cash()>=GameDef.FormationUpgradeFee[m_playerSaveTrunk.FormationLevel()-1])
			{
				m_playerSaveTrunk.SubCash(GameDef.FormationUpgradeFee[m_playerSaveTrunk.FormationLevel()-1]);	
				// The level is raised only after SubCash. Reversing these two steps would charge
				// the next level's fee.
				m_playerSaveTrunk.m_formationLevel++;
				m_playerSaveTrunk.SaveFormationLevel();
				
				m_cashDisplay.SetDisplayValue(m_playerSaveTrunk.Cash());				
				
				// Re-showing the arrangement lets it pick up the new level's capacity.
				m_formationArrangement.Show();				
				Notify.Show("notify_formation_upgraded", true);
				
				SoundSpecific soundSpec = Hermes.GetSoundSpecific();
				Ekho.PlaySound(soundSpec.m_upgradeSuccessSE);
	
				// Runs a tutorial check 2 seconds later, giving the success notice time to show
				// first.
				Invoke("CheckAndRunTuto1", 2.0f);			
			}
			else
			{
				SoundSpecific soundSpec = Hermes.GetSoundSpecific();
				Ekho.PlaySound(soundSpec.m_WarnSE);
				
				Notify.Show("notify_not_enough_cash",false);		
			}
		}
		else
		{
			SoundSpecific soundSpec = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpec.m_closeWindowSE);				
		}
	}
	
	
	private void CheckAndRunTuto1()
	{
		TutoHelper.CheckAndRunTutorial(31);
	}
	
	
	/// <summary>
	/// A press on an unlocked brick returns to the arrangement and, if it is a different type,
	/// switches to it. A press on a locked brick opens an unlock dialog priced by
	/// FormationUnlockCount().
	/// </summary>
	private void OnFormationSelectorBrickPress(int index)
	{
		if(!m_enableOperation)
		{
			return;
		}		
		
		if(m_playerSaveTrunk.m_formationTypeEnable[index])
		{
			if(index == m_playerSaveTrunk.m_usingFormationType)
			{
				FadeInCover();
				Invoke("FadeInToArrangement", 0.4f);	
				
				SoundSpecific soundSpec = Hermes.GetSoundSpecific();
				Ekho.PlaySound(soundSpec.m_buttonPressSE);					
			}
			else
			{
				// Switching the formation type saves the choice and clears the current formation,
				// so every character placed under the old type is removed.
				m_playerSaveTrunk.m_usingFormationType = index;
				m_playerSaveTrunk.SaveUsingFormationType();
				m_playerSaveTrunk.ClearFormation();
				
				FadeInCover();
				Invoke("FadeInToArrangement", 0.4f);	
				
				SoundSpecific soundSpec = Hermes.GetSoundSpecific();
				Ekho.PlaySound(soundSpec.m_buttonPressSE);					
			}
		}
		else
		{
			// Stored so that UnlockTempFormation, called later by the dialog, knows which
			// formation index was chosen.
			m_tempUnlockFormation = index;
			
			
			GameObject selectDialogPrefab = Instantiate(Resources.Load(ResourcePath.SharePrefabPath+"SelectDialog")) as GameObject;
			selectDialogPrefab.transform.parent = Camera.main.transform;
			selectDialogPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, 700);	
			
			SelectDialog selectDialog = selectDialogPrefab.GetComponent<SelectDialog>();
			if(selectDialog!=null)
			{
				string titleText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "confirm_unlock_formation");
				titleText+="\n";
				titleText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Formation, GameDef.UsingLanguage, "formation_name_"+index.ToString());		
				titleText+=" \n";
				titleText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Formation, GameDef.UsingLanguage, "formation_property_"+index.ToString());					
				titleText+="\n";
				titleText+=Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "cost");
				titleText+=": ";
				// The price depends on FormationUnlockCount(), not on which formation was pressed,
				// so every locked formation shows the same cost at a given moment.
				titleText+=GameDef.FormationUnlockFee[m_playerSaveTrunk.FormationUnlockCount()];
				titleText+=" "+Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "coin_unit");
				
				string closeBtnText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close");
				string yesBtnText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "unlock");				
				selectDialog.Show(titleText, 
				                  closeBtnText, 
				                  yesBtnText,
				                  UnlockTempFormation);		
	
				SoundSpecific soundSpec = Hermes.GetSoundSpecific();
				Ekho.PlaySound(soundSpec.m_openWindowSE);					
			}
		}		
	}
	
	private void FadeInToArrangement()
	{
		m_formationArrangement.Show();
		m_formationSelector.Hide();
		FadeOutCover();
	}
	
	/// <summary>
	/// Handles the unlock dialog's reply. If the formation is already unlocked, nothing happens.
	/// After a successful purchase, the formation is unlocked but not selected, and the selector is
	/// redrawn so its brick shows as unlocked.
	/// </summary>
	private void UnlockTempFormation(SelectDialog.ButtonType btnType)
	{
		if(btnType==SelectDialog.ButtonType.ButtonTypeRight)
		{
			if(m_playerSaveTrunk.m_formationTypeEnable[m_tempUnlockFormation])
			{
				//该功能已经解锁
			}
			else if(m_playerSaveTrunk.Cash()>=GameDef.FormationUnlockFee[m_playerSaveTrunk.FormationUnlockCount()])
			{
				// The fee is subtracted before the formation is marked unlocked.
				// FormationUnlockCount() is read while the chosen formation is still locked, so
				// this is the same price the dialog showed.
				m_playerSaveTrunk.SubCash(GameDef.FormationUnlockFee[m_playerSaveTrunk.FormationUnlockCount()]);
				m_cashDisplay.SetDisplayValue(m_playerSaveTrunk.Cash());
				
				m_playerSaveTrunk.m_formationTypeEnable[m_tempUnlockFormation]=true;
				m_playerSaveTrunk.SaveFormationTypeEnable();
				
				m_formationSelector.Show(m_playerSaveTrunk, OnFormationSelectorBrickPress);
				Notify.Show("notify_unlock_success",false);
				
				SoundSpecific soundSpec = Hermes.GetSoundSpecific();
				Ekho.PlaySound(soundSpec.m_upgradeSuccessSE);					
				
			}
			else
			{
				SoundSpecific soundSpec = Hermes.GetSoundSpecific();
				Ekho.PlaySound(soundSpec.m_WarnSE);
				
				Notify.Show("notify_not_enough_cash",false);	
			}
		}
		else
		{
			SoundSpecific soundSpec = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpec.m_closeWindowSE);				
		}
	}

	/// <summary>
	/// Input is disabled as soon as the cover starts, so no handler can act on a panel that is
	/// about to be swapped.
	/// </summary>
	private void FadeInCover()
	{
		animation.Play("ShowScrollCover");
		
		DisableOperation();		
	}
	
	private void FadeOutCover()
	{
		animation.Play("HideScrollCover");
		
		Invoke("EnableOperation", 0.2f);		
	}
	
	private void OnDescBtn()
	{
		Notify.Show("formation_ai_explain", false, 2.0f);
	}
}
