/*
 * Holds the team's portrait slots. Show and Hide move the list between the origin and a point
 * 100000 units up instead of deactivating it, and Awake starts it hidden. Drop-all, unselect-all
 * and highlight calls are passed on to the slots, and CurrentSelectingUnit returns the first
 * selected slot's unit, or null if none is selected.
 */
using UnityEngine;

public class UIArenaTeamList : MonoBehaviour 
{
	//--------------------------
	// Member definations
	//--------------------------
	private Vector3 m_showPosition = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 m_hidePosition = new Vector3(0.0f, 100000.0f, 0.0f);

	//--------------------------
	// Public members
	//--------------------------
	public UIArenaTeamUnit[]		m_teamUnits;

	
	public void Awake()
	{
		Hide();
	}
	
	public void DropAll()
	{
		foreach (UIArenaTeamUnit unit in m_teamUnits)
		{
			unit.Drop();
		}
	}
	
	public void Show()
	{
		transform.localPosition = m_showPosition;
	}
	
	public void Hide()
	{
		transform.localPosition = m_hidePosition;
	}
	
	public void UnSelectAll()
	{
		foreach (UIArenaTeamUnit unit in m_teamUnits)
		{
			unit.SetUnSelected();
		}
	}
	
	public void HighLightUnit(int index)
	{
		// Out-of-range indexes are ignored.
		if (index >= 0 && index < m_teamUnits.Length)
		{
			m_teamUnits[index].HighLight();	
		}
	}
	
	public Unit CurrentSelectingUnit()
	{
		for (int i = 0; i < m_teamUnits.Length; i++)
		{
			if (m_teamUnits[i].IsSelected())
			{
				return m_teamUnits[i].OwnerUnit();
			}
		}
		
		return null;
	}
}
