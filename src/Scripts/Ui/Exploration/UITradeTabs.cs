/*
 * Tab strip for the trader screen with buy, sell and food frames in m_tabFrames. The active index
 * is cast directly to TabType, so the frame order must match the enum order. Pressing the tab that
 * is already active does nothing. The choujiang button goes through AriesGame's showShipin; a
 * "true" result hides the button and calls the random-equipment delegate.
 */
using UnityEngine;

public class UITradeTabs : MonoBehaviour
{
	public GameObject[] m_tabFrames;
	public GameObject choujiangObj;
	
	public delegate void OnGiverandomEquipmentDelegate();
	
	public delegate void OnTradeTabSwitchDelegate(TabType tabType);
	
	OnTradeTabSwitchDelegate m_onTradeTabSwitchDelegate;
	OnGiverandomEquipmentDelegate m_onGiverandomEquipmentDelegate;
	
	/// <summary>
	/// Defaults to 0, so CurrentTabType reports Buy before any tab is pressed.
	/// </summary>
	int m_currentActiveTabIndex;
	
	public enum TabType
	{
		Buy,
		Sell,
		Food,
	}
	
	public void SetOnTradeTabSwitchDelegate(OnTradeTabSwitchDelegate onTradeTabSwitchDelegate, OnGiverandomEquipmentDelegate onGiverandomEquipmentDelegate)
	{
		m_onTradeTabSwitchDelegate = onTradeTabSwitchDelegate;
		
		m_onGiverandomEquipmentDelegate = onGiverandomEquipmentDelegate;
	}
	
	void OnChoujiang()
	{				
		PersistentManager<AriesGame>.Instance.showShipin(giveRandomInTrade, "choujiang");
	}
	
	void OnTabButton0()
	{
		if(m_currentActiveTabIndex != 0)
		{
			DeactiveAllTab();
			m_tabFrames[0].SetActive(true);
		
			m_currentActiveTabIndex = 0;
		
			if(m_onTradeTabSwitchDelegate != null)
			{
				m_onTradeTabSwitchDelegate(TabType.Buy);
			}
		}
	}
	
	void OnTabButton1()
	{
		if(m_currentActiveTabIndex != 1)
		{
			DeactiveAllTab();			
			m_tabFrames[1].SetActive(true);
		
			m_currentActiveTabIndex = 1;
		
			if(m_onTradeTabSwitchDelegate != null)
			{
				m_onTradeTabSwitchDelegate(TabType.Sell);
			}
		}
	}
	
	void OnTabButton2()
	{
		if(m_currentActiveTabIndex != 2)
		{			
			DeactiveAllTab();
			m_tabFrames[2].SetActive(true);
		
			m_currentActiveTabIndex = 2;
		
			if(m_onTradeTabSwitchDelegate != null)
			{
				m_onTradeTabSwitchDelegate(TabType.Food);
			}
		}
	}
	
	void giveRandomInTrade(string result)
	{
		Debug.Log("-----giveRandomInTrade-----result" + result);
		if(result.Equals("true"))
		{
			choujiangObj.SetActive (false);
			
			if(m_onGiverandomEquipmentDelegate != null)
			{
				m_onGiverandomEquipmentDelegate();
			}
		}
	}
	
	void DeactiveAllTab()
	{
		for(int i=0;i<m_tabFrames.Length;i++)
		{
			m_tabFrames[i].SetActive(false);
		}
	}
	
	public TabType CurrentTabType()
	{
		return (TabType)m_currentActiveTabIndex;
	}

    public void Show()
    {
        gameObject.SetActive(true);
    }
    
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
