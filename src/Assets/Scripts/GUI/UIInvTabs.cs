/*
 * A row of tabs, each switched by its own button handler. A handler acts only when operations are
 * enabled and the tab is not already active. It re-skins every tab sprite, marks the chosen one,
 * records the index and reports it through the switch delegate.
 */
using UnityEngine;

public class UIInvTabs : MonoBehaviour 
{
	public delegate void OnTabSwitchDelegate(int index);
	
	private OnTabSwitchDelegate m_onTabSwitchDelegate;
	
	/// <summary>
	/// Four entries each, because DeactiveAllTab indexes these names by position in m_tabSprites.
	/// More than four tab sprites would run past the ends of these arrays.
	/// </summary>
	private string[] m_tabActiveSpriteName= new string[]{"p02", "p02", "p02", "p02"};	
	private string[] m_tabDeactiveSpriteName = new string[]{"p01", "p01", "p01", "p01"};
	public tk2dSprite[] m_tabSprites;
	
	private int m_currentActiveTabIndex = 0;
	/// <summary>
	/// False by default, so tab presses are ignored until SetEnable(true) is called.
	/// </summary>
	private bool m_enableOperation;
	
	public void SetOnTabSwitchDelegate(OnTabSwitchDelegate onTabSwitchDelegate)
	{
		m_onTabSwitchDelegate = onTabSwitchDelegate;	
	}
	
	
	/// <summary>
	/// Pressing the tab that is already active does nothing and does not call the delegate again.
	/// </summary>
	private void OnTabButton0()
	{		
		if(m_currentActiveTabIndex!=0 && m_enableOperation)
		{
			DeactiveAllTab();
			m_tabSprites[0].SetSprite(m_tabActiveSpriteName[0]);
			
			m_currentActiveTabIndex = 0;
			
			if(m_onTabSwitchDelegate!=null)
			{
				m_onTabSwitchDelegate(0);
			}
		}
	}
	
	
	private void OnTabButton1()
	{		
		if(m_currentActiveTabIndex!=1 && m_enableOperation)
		{
			DeactiveAllTab();
			m_tabSprites[1].SetSprite(m_tabActiveSpriteName[1]);
			
			m_currentActiveTabIndex = 1;
			
			if(m_onTabSwitchDelegate!=null)
			{
				m_onTabSwitchDelegate(1);
			}
		}
	}
	
	private void OnTabButton2()
	{		
		if(m_currentActiveTabIndex!=2 && m_enableOperation)
		{
			DeactiveAllTab();
			m_tabSprites[2].SetSprite(m_tabActiveSpriteName[2]);
			
			m_currentActiveTabIndex = 2;
			
			if(m_onTabSwitchDelegate!=null)
			{
				m_onTabSwitchDelegate(2);
			}
		}
	}	

	private void OnTabButton3()
	{		
		if(m_currentActiveTabIndex!=3 && m_enableOperation)
		{
			DeactiveAllTab();
			m_tabSprites[3].SetSprite(m_tabActiveSpriteName[3]);
			
			m_currentActiveTabIndex = 3;
			
			if(m_onTabSwitchDelegate!=null)
			{
				m_onTabSwitchDelegate(3);
			}
		}
	}

	private void DeactiveAllTab()
	{
		for(int i=0; i<m_tabSprites.Length; i++)
		{
			m_tabSprites[i].SetSprite(m_tabDeactiveSpriteName[i]);
		}
	}
	
	/// <summary>
	/// Starts at 0, so tab 0 counts as active before any press.
	/// </summary>
	public int CurrentTabIndex()
	{
		return m_currentActiveTabIndex;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}	
	
	public void Hide()
	{
		
		gameObject.SetActive(false);
	}
	
	public void SetEnable(bool enable)
	{
		m_enableOperation = enable;
	}
}
