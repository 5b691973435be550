/*
 * Pages through the formation types, m_bricks.Length at a time, using left and right arrows. Each
 * brick is shown with its unlock state from the save trunk, and bricks past the last formation are
 * hidden. Show must be called before the arrows are used, because it sets the save trunk reference
 * they read.
 */
using UnityEngine;

public class UIFormationSelector : MonoBehaviour 
{
	private UIFormationBrick.OnBrickPress m_onBrickPress;
	
	public UIFormationBrick[] m_bricks;
	public GameObject m_leftArrowBtn;
	public GameObject m_rightArrowBtn;
	
	/// <summary>
	/// Zero-based page number, kept across Show calls, so the selector reopens on the page it was
	/// last on.
	/// </summary>
	private int m_displayingIndex = 0;
	
	private SaveTrunk m_stRef;

	
	public void Show(SaveTrunk st, UIFormationBrick.OnBrickPress onBrickPress)
	{
		m_stRef = st;
		
		m_onBrickPress = onBrickPress;
		
		gameObject.SetActive(true);
		DisplayCurrentIndex();
		RefreshArrows();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);		
	}
	
	private void DisplayCurrentIndex()
	{		
		for(int i=0; i<m_bricks.Length; i++)
		{
			// With 4 bricks, brick 2 on page 1 shows formation 4*1+2 = 6.
			int brickIndex = m_bricks.Length*m_displayingIndex+i;
			
			if(brickIndex<GameDef.FormationSlots.Length)
			{
				m_bricks[i].Show(brickIndex, m_stRef.m_formationTypeEnable[brickIndex], GameDef.FormationUnlockFee[m_stRef.FormationUnlockCount()], m_onBrickPress);
			}
			else
			{
				m_bricks[i].Hide();				
			}
			
			// The toggle is set even for hidden bricks. Because the brick is inactive, it does not
			// show.
			if(m_stRef.m_usingFormationType == brickIndex)
			{
				m_bricks[i].ShowToggle(true);	
			}
			else
			{
				m_bricks[i].ShowToggle(false);					
			}
		}
	}	
	
	
	private void OnLeftArrow()
	{
		if(m_displayingIndex!=0)
		{
			m_displayingIndex--;		
			DisplayCurrentIndex();	
			RefreshArrows();	
			
			SoundSpecific soundSpec = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpec.m_tabPressSE);			
		}	
	}
	
	private void OnRightArrow()
	{
		// Page count rounded up. For example, 10 slots with 4 bricks gives 10/4 = 2, plus 1 for
		// the remainder, which is 3 pages.
		int maxDisplayingIndex = GameDef.FormationSlots.Length/m_bricks.Length + (GameDef.FormationSlots.Length%m_bricks.Length>0 ? 1:0);
		
		if(m_displayingIndex<maxDisplayingIndex)
		{
			m_displayingIndex++;	
			DisplayCurrentIndex();	
			RefreshArrows();	
			
			SoundSpecific soundSpec = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpec.m_tabPressSE);						
		}		
	}
	
	
	
	private void RefreshArrows()
	{
		if(m_displayingIndex==0)
		{
			m_leftArrowBtn.SetActive(false);
		}
		else
		{
			m_leftArrowBtn.SetActive(true);	
		}
		
		int maxDisplayingIndex = GameDef.FormationSlots.Length/m_bricks.Length + (GameDef.FormationSlots.Length%m_bricks.Length>0 ? 1:0);
		
		// The right arrow is hidden on the last page. It is also hidden until the normal main line
		// is complete and at least 8 formations are unlocked.
		if((m_displayingIndex>=maxDisplayingIndex-1)|| !m_stRef.HasCompleteNormalMainline() || m_stRef.FormationUnlockCount() <8)
		{
			m_rightArrowBtn.SetActive(false);
		}
		else
		{
			m_rightArrowBtn.SetActive(true);	
		}
	}
}
