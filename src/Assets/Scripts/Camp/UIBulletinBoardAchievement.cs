/*
 * Shows achievements in pages of grid cells with left and right arrows over three fixed pages.
 * Each page maps grid i to achievement i + grids × page, read from the save trunk's earned and
 * rewarded arrays. Pressing a cell opens a dialog for that achievement, and its reward button
 * credits cash once, saves, refreshes the cash display and redraws the page.
 */
using UnityEngine;

public class UIBulletinBoardAchievement : MonoBehaviour 
{
	public delegate void OnRefreshCashDisplayDelegate();
	
	private OnRefreshCashDisplayDelegate m_onRefreshCashDisplayDelegate = null;
	
	public UIBulletinBoardAchievementGrid[] m_achievenemtGrids;

	public GameObject m_leftArrowBtn;
	public GameObject m_rightArrowBtn;

	/// <summary>
	/// Public and not reset by Show, so the panel reopens on the last viewed page.
	/// </summary>
	public int m_displayingIndex = 0;
	
	/// <summary>
	/// With three pages, the save trunk's arrays must cover at least the grid count × 3 entries.
	/// </summary>
	private int TotalPage = 3;
	
	
	private SaveTrunk m_saveTrunkRef = null;
	
	/// <summary>
	/// -1 means no dialog is open; RewardPlayer does nothing in that state.
	/// </summary>
	private int m_showingAchievementID = -1;
	
	/// <summary>
	/// Must run before Show, which reads m_saveTrunkRef.
	/// </summary>
	public void Setup(SaveTrunk st, OnRefreshCashDisplayDelegate onRefreshCashDisplayDelegate)
	{
		m_saveTrunkRef = st;
		m_onRefreshCashDisplayDelegate = onRefreshCashDisplayDelegate;
		DisplayCurrentIndexAchievements();
		RefreshArrows();
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		DisplayCurrentIndexAchievements();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	private void DisplayCurrentIndexAchievements()
	{
		// For example, with 8 grids, page 2 gives offset 16 and shows achievements 16 to 23.
		int offset = m_achievenemtGrids.Length * m_displayingIndex;
		for(int i=0; i< m_achievenemtGrids.Length;++i)
		{
			bool hasReward = false;

			// Unlike the dialog, this check ignores whether the achievement is earned; the grid
			// only uses hasReward for earned ones.
			if(AchievementHelper.GetReward(i+offset) != 0 && !m_saveTrunkRef.m_rewardedAchievement[i+offset])
			{
				hasReward = true;
			}
			m_achievenemtGrids[i].Setup(i+offset, 
						m_saveTrunkRef.m_earnedAchievement[i+offset], 
						hasReward,
						m_saveTrunkRef.m_rewardedAchievement[i+offset], 
						OnAchievementGridPress);		
		}	
	}
	
	private void RefreshArrows()
	{
		if(m_displayingIndex == 0)
		{
			m_leftArrowBtn.SetActive(false);
		}
		else
		{
			m_leftArrowBtn.SetActive(true);			
		}
		
		// Right arrow hides on the last page, index 2 when TotalPage is 3.
		if(m_displayingIndex >= (TotalPage-1))
		{
			m_rightArrowBtn.SetActive(false);
		}
		else
		{
			m_rightArrowBtn.SetActive(true);
		}
	}

	private void OnRightArrow()
	{
		if(m_displayingIndex < (TotalPage-1))
		{
			m_displayingIndex++;			
			DisplayCurrentIndexAchievements();
			RefreshArrows();
			
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_tabPressSE);
		}
	}
	
	
	private void OnLeftArrow()
	{
		if(m_displayingIndex > 0)
		{
			m_displayingIndex--;	
			DisplayCurrentIndexAchievements();
            RefreshArrows();
			
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_tabPressSE);
		}		
	}
	
	/// <summary>
	/// Creates a dialog for the pressed achievement and remembers its ID so the reward button knows
	/// which one to credit.
	/// </summary>
	private void OnAchievementGridPress(int id)
	{
		GameObject achievementDialogObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.AchievementDialogObjectName))	as GameObject;
		achievementDialogObj.transform.parent = transform;
		achievementDialogObj.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		UIAchievementDialog achievementDialog = achievementDialogObj.GetComponent<UIAchievementDialog>();
		if(achievementDialog != null)
		{
			// Get the textureID
			string textureID = id.ToString("000");
			
			if(!m_saveTrunkRef.m_earnedAchievement[id])
			{
				textureID += "a";
			}			
			
			string title = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Achievement, GameDef.UsingLanguage, id.ToString("000") + "_title");
			string description = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Achievement, GameDef.UsingLanguage, id.ToString("000") + "_content");

			bool hasReward = false;
			// Reward is offered only when earned, the reward amount is non-zero and it has not
			// been claimed.
			if(m_saveTrunkRef.m_earnedAchievement[id] && AchievementHelper.GetReward(id) !=0 && !m_saveTrunkRef.m_rewardedAchievement[id])
			{
				hasReward = true;
			}	

			m_showingAchievementID = id;
			achievementDialog.Show(textureID, title, description, hasReward, AchievementHelper.GetReward(id), OnAchievementDialogClose, OnGetRewardButton);		
		}			
	}

	private void OnAchievementDialogClose()
	{
		m_showingAchievementID = -1;
	}

	private void OnGetRewardButton()
	{
		RewardPlayer();
	}

	
	/// <summary>
	/// Checking the rewarded flag first stops a second press from paying twice.
	/// </summary>
	private void RewardPlayer()
	{
		if(m_showingAchievementID != -1)
		{
			if(!m_saveTrunkRef.m_rewardedAchievement[m_showingAchievementID])
			{
				// Claimed flag is set and saved before cash is added and saved.
				m_saveTrunkRef.m_rewardedAchievement[m_showingAchievementID] = true;
				m_saveTrunkRef.SaveRewardedAchievement();
				m_saveTrunkRef.AddCash(AchievementHelper.GetReward(m_showingAchievementID));
				m_saveTrunkRef.SaveCash();
				
				
				if(m_onRefreshCashDisplayDelegate != null)
				{
					m_onRefreshCashDisplayDelegate();
				}
				
				string notifyStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Achievement_RewardReceive");
                notifyStr += " ";
                notifyStr += AchievementHelper.GetReward(m_showingAchievementID).ToString();
				notifyStr += " ";
				notifyStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "coin_unit");
				Notify.ShowString(notifyStr,false);
			
				// Redraw so the claimed achievement's reward icon is hidden on the grid.
				DisplayCurrentIndexAchievements();			
			
					
				SoundSpecific ss = Hermes.GetSoundSpecific();
				Ekho.PlaySound(ss.m_purchaseSuccessSE);
			}
		}	
	}

}
