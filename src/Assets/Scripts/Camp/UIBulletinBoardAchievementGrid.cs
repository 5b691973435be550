using UnityEngine;

/// <summary>
/// Sets up one achievement cell: earned ones show the numbered icon and an unearned one that icon
/// name with "a"; pressing the cell reports its achievement ID.
/// </summary>
public class UIBulletinBoardAchievementGrid : MonoBehaviour 
{
	public delegate void OnGridPressDelegate(int achievementID);
	
	private OnGridPressDelegate m_onGridPressDelegate;	
	
	public tk2dSprite m_icon;
	
	public tk2dSprite m_rewardIcon;
	
	public int m_id;
	
	public void Setup(int achievementID, bool hasEarned, bool hasReward, bool playerRewarded, OnGridPressDelegate onGridPressDelegate)
	{
		m_onGridPressDelegate = onGridPressDelegate;
		
		m_id = achievementID;
		if(hasEarned)
		{			
			m_icon.SetSprite(achievementID.ToString("000"));					
			// Reward marker shows only when earned, a reward exists and it is not yet claimed.
			if(hasReward)
			{
				if(playerRewarded)
				{
					m_rewardIcon.gameObject.SetActive(false);	
				}
				else
				{
					m_rewardIcon.gameObject.SetActive(true);		
				}
			}
			else
			{
				m_rewardIcon.gameObject.SetActive(false);			
			}
		}
		else
		{	
			m_icon.SetSprite(achievementID.ToString("000") + "a");	
			m_rewardIcon.gameObject.SetActive(false);				
		}
		
	}
	
	/// <summary>
	/// Leaves the last ID and callback in place, so a cleared cell still reports its old ID when
	/// pressed.
	/// </summary>
	public void Clear()
	{
		m_icon.SetSprite("Empty");
		
		m_rewardIcon.gameObject.SetActive(false);	
	}
	
	private void OnBtn()
	{
		if(m_onGridPressDelegate != null)
		{
			m_onGridPressDelegate(m_id);
		}	
	}
	
	
}
