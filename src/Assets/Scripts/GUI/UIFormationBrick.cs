/*
 * Shows one formation choice as an icon sprite named "b" followed by its type number, drawn half
 * transparent while locked. When pressed, it reports that type number through the delegate it was
 * given.
 */
using UnityEngine;

public class UIFormationBrick : MonoBehaviour 
{
	public delegate void OnBrickPress(int index);
	private OnBrickPress m_onBrickPress;

	public int m_formationType;
	
	public tk2dSprite m_brickIcon;
	public tk2dSprite m_selectToggle;
	
	public void Show(int formationType, bool unlocked, int unlockFee, OnBrickPress onBrickPress)
	{
		gameObject.SetActive(true);
		
		m_onBrickPress = onBrickPress;
		m_formationType = formationType;
		m_brickIcon.SetSprite("b"+m_formationType);	
		
		if(unlocked)
		{
			m_brickIcon.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			
			m_brickIcon.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);	
	}
	
	/// <summary>
	/// The selection mark is a separate child sprite, switched on only for the formation currently
	/// in use.
	/// </summary>
	public void ShowToggle(bool show)
	{
		if(show)
		{
			m_selectToggle.gameObject.SetActive(true);
		}
		else
		{
			m_selectToggle.gameObject.SetActive(false);	
		}
	}

	public void OnPress()
	{
		if(m_onBrickPress != null)
		{
			m_onBrickPress(m_formationType);
		}
	}
}
