/*
 * Pages a list of dialogue IDs across a fixed set of item slots, filling each slot with an ID or a
 * "--" placeholder. Setup stores the list and click callback, and Show draws the current page and
 * arrows. The page count is the list size divided by the slot count, rounded up, and the page
 * label shows "current/total".
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIBulletinBoardArchive : MonoBehaviour 
{

	private UIBulletinBoardArchiveItem.ItemClickedDelegate m_itemClickedDelegate;
		
	public UIBulletinBoardArchiveItem[] m_items;
	
	public GameObject m_leftArrowBtn;
	public GameObject m_rightArrowBtn;

	public UILabel m_pageUsingLabel;

	/// <summary>
	/// Not reset by Setup or Show, so the panel reopens on the last viewed page.
	/// </summary>
	private int m_displayingIndex = 0;
		
	private List<string> m_dialogueIDList = new List<string>();
		
	public void Setup(List<string> dialogueIDList, UIBulletinBoardArchiveItem.ItemClickedDelegate itemClickedDelegate)
	{
		m_dialogueIDList = dialogueIDList;
		m_itemClickedDelegate = itemClickedDelegate;
	}
	
	public void Show()
	{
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
		for(int i=0; i<m_items.Length; ++i)
		{
			// For example, with 5 slots on page 1, slots map to list indices 5 to 9.
			int realIndex = m_items.Length * m_displayingIndex + i;
			if(realIndex < m_dialogueIDList.Count)
			{
				m_items[i].Setup(m_dialogueIDList[realIndex],m_itemClickedDelegate);
			}
			else
			{
				m_items[i].Drop();
			}
		}
		// Ceiling division: 13 IDs with 5 slots give 13/5 = 2 plus 1 for the remainder, so 3 pages
		// and the first label reads "1/3".
		int maxPage = m_dialogueIDList.Count/m_items.Length + (m_dialogueIDList.Count % m_items.Length > 0 ? 1:0);
		m_pageUsingLabel.text = (m_displayingIndex+1).ToString() + "/"+maxPage.ToString();
	}
	
	private void OnLeftArrow()
	{
		if(m_displayingIndex > 0)
		{
			m_displayingIndex--;	
			DisplayCurrentIndex();
			RefreshArrows();
			
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_tabPressSE);
		}		
	}
	
	private void OnRightArrow()
	{
		int maxPage = m_dialogueIDList.Count/m_items.Length + (m_dialogueIDList.Count % m_items.Length > 0 ? 1:0);
		if(m_displayingIndex < maxPage)
		{
			m_displayingIndex++;			
			DisplayCurrentIndex();
			RefreshArrows();
			
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_tabPressSE);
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
		
		// With an empty list maxPage is 0, and because 0 ≥ -1 the right arrow is hidden.
		int maxPage = m_dialogueIDList.Count/m_items.Length + (m_dialogueIDList.Count % m_items.Length > 0 ? 1:0);
		
		if(m_displayingIndex >= (maxPage-1))
		{
			m_rightArrowBtn.SetActive(false);
		}
		else
		{
			m_rightArrowBtn.SetActive(true);
		}
	}
	
}
