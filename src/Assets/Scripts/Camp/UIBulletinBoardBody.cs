/*
 * Initialize wires the two tabs, the tab switcher and a right swipe that closes the board. Show
 * then opens the board on the achievements tab and stores the close callback, the cash display and
 * the scene mage. Initialize must run before Show, and the cash display must be set by Show before
 * an achievement calls RefreshCashDisplay. A close is accepted once per Show.
 */
using UnityEngine;

// the body of the bulletin board: an achievements tab and an archive tab of the plot dialogues seen so far
public class UIBulletinBoardBody : MonoBehaviour 
{
	private Camp.OnUICloseDelegate m_onUICloseDelegate = null;
	
	public UIBulletinBoardAchievement m_achievement;
	public UIBulletinBoardArchive m_archive;
	public UIInvTabs m_tabs;
	public UISwipeDetector m_swipeDector;
	
	private SaveTrunk m_saveTrunkRef = null;
	private UICashDisplay m_cashDisplay = null;
	private CampSceneMage m_campSceneMage = null;
	private Camp m_camp = null;
	/// <summary>
	/// Show sets this and the first close clears it, so a repeated swipe or tap cannot call the
	/// close delegate twice.
	/// </summary>
	private bool m_enableOperation = false;
	
	public void Initialize(UIBulletinBoardArchiveItem.ItemClickedDelegate onArchiveItemClicked, Camp camp)
	{
		LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);
		
		m_saveTrunkRef = SLWiz.GetSave();
		m_camp = camp;
		
		m_achievement.Setup(m_saveTrunkRef, RefreshCashDisplay);
		m_archive.Setup(Hermes.GetDialogueIDsToProgress(m_saveTrunkRef), onArchiveItemClicked);
		
		m_tabs.SetOnTabSwitchDelegate(OnTabSwitch);
		m_swipeDector.SetOnSwipeRightDelegate(OnCloseButton);
	}
	
	public void Show(Camp.OnUICloseDelegate onUICloseDelegate, UICashDisplay cashDisplay, CampSceneMage campSceneMage)
	{
		m_onUICloseDelegate = onUICloseDelegate;
		m_cashDisplay = cashDisplay;
		m_campSceneMage = campSceneMage;
		
		m_achievement.Show();
		m_archive.Hide();
		
		m_tabs.SetEnable(true);
		m_enableOperation = true;
	}
	
	public void HideArchive()
	{
		m_archive.Hide();
	}
	
	public void ShowArchive()
	{
		m_archive.Show();
	}
	
	private void OnTabSwitch(int index)
	{
		SoundSpecific ss = Hermes.GetSoundSpecific();
		Ekho.PlaySound(ss.m_tabPressSE);
		
		// Tab 0 is achievements; any other index shows the archive.
		if(index == 0)
		{
			m_archive.Hide();
			m_achievement.Show();
		}
		else
		{
			m_achievement.Hide();
			m_archive.Show();
		}
	}
	
	private void RefreshCashDisplay()
	{
		// Runs when the achievements tab calls back, refreshing the shown cash from the save and
		// the camp's rewards sign.
		m_cashDisplay.SetDisplayValue(m_saveTrunkRef.Cash());
		m_camp.RefreshRewardsSign();
	}
	
	private void OnCloseButton()
	{
		if(m_enableOperation)
		{
			m_enableOperation = false;
			m_tabs.SetEnable(false);
			
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_closeButtonPressSE);
			
			if(m_onUICloseDelegate != null)
			{
				m_onUICloseDelegate();
			}
		}
	}
}
