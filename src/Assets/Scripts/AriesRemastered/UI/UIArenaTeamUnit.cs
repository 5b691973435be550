/*
 * Shows one unit's battle portrait with health, mana and stamina bars, a role icon and a tactic
 * label. Setup binds a Unit and registers the button handler, and Drop undoes both. Selection
 * swaps the portrait to its "b" sprite, shows the frame and the unit's selector, and hides the eye
 * root. Only living SemiAuto or Manual units can be selected through HighLight, which first
 * unselects every slot through m_arenaTeamList. Frames are shown and hidden by moving them between
 * m_showPosition and m_hidePosition.
 */
using UnityEngine;

public class UIArenaTeamUnit : MonoBehaviour 
{
	//--------------------------
	// Member definition
	//--------------------------
	private Vector3 m_showPosition = new Vector3(0.0f, 0.0f, 0.01f);
	/// <summary>
	/// Hiding moves a frame far upward rather than deactivating it, and keeps the same z as the
	/// show position.
	/// </summary>
	private Vector3 m_hidePosition = new Vector3(0.0f, 10000.0f, 0.01f);

	//--------------------------
	// Public members
	//--------------------------
	public tk2dSprite			m_portrait;
	public tk2dSprite			m_healthBar;
	public tk2dSprite			m_manaBar;
	public tk2dSprite			m_stamBar;
	public tk2dButton			m_button;
	public tk2dSprite			m_classIcon;
	public tk2dSprite			m_aggroMark;
	public UILabel				m_aiText;
	public GameObject			m_selectedFrame;
	public GameObject			m_autoFrame;
	
	public UIArenaTeamList		m_arenaTeamList;
	
	public GameObject			m_eyeRoot;
	private GameObject			m_eye;
	
	/// <summary>
	/// SetSelected and SetUnSelected use m_ownerUnit, so they do nothing until Setup has run.
	/// </summary>
	private bool				m_setup;
	private bool				m_selected;
	private UnitDefine.UnitTacticType		m_tacticType;
	private Unit				m_ownerUnit;
	
	/// <summary>
	/// Blocks HighLight once the unit has died. Drop resets it.
	/// </summary>
	private bool				m_dead;
	
	public void Setup(string unitID, Unit unit, UnitDefine.UnitTacticType tacticType)
	{
		gameObject.SetActive(true);
		
		m_portrait.SetSprite(unitID + "a");
		
		// The eye prefab is optional, and if it is missing, m_eye is left as it was.
		Object eye = Resources.Load(ResourcePath.EyeObjectPath + unitID);
		if (eye != null)
		{
			m_eye = GameObject.Instantiate(eye) as GameObject;
			m_eye.transform.parent = m_eyeRoot.transform;
	
			m_eye.transform.localPosition = Vector3.zero;
		}
		
		m_healthBar.SetSprite("healthbar");
		m_healthBar.scale = new Vector3(1.0f, 1.0f, 1.0f);
		
		m_manaBar.SetSprite("manabar");
		m_manaBar.scale = new Vector3(1.0f, 1.0f, 1.0f);
		
		m_stamBar.SetSprite("stambar");
		m_stamBar.scale = new Vector3(1.0f, 1.0f, 1.0f);
		
		m_ownerUnit = unit;
		
		// Roles other than these three leave the class icon unchanged.
		switch(unit.UnitRole())
		{
		case UnitDefine.Role.Tank:
			
			m_classIcon.SetSprite("tank");
			break;

		case UnitDefine.Role.Damage:
			
			m_classIcon.SetSprite("dps");
			break;

		case UnitDefine.Role.Support:
			
			m_classIcon.SetSprite("support");
			break;
		default:
			break;
		}
		
		// Each Setup adds one handler and each Drop removes one, so calling Setup twice without a
		// Drop leaves the handler registered twice.
		m_button.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(OnPortraitDown);
		
		m_tacticType = tacticType;
		
		// Only Auto shows the auto frame. Manual and every other type hide it, and any type not
		// Auto or Manual gets the "semiAuto" label.
		if (tacticType == UnitDefine.UnitTacticType.Auto)
		{
			m_aiText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "auto");
			
			m_autoFrame.transform.localPosition = m_showPosition;
		}
		else if (tacticType == UnitDefine.UnitTacticType.Manual)
		{
			m_aiText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "manual");

			m_autoFrame.transform.localPosition = m_hidePosition;
		}
		else
		{
			m_aiText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "semiAuto");
			
			m_autoFrame.transform.localPosition = m_hidePosition;
		}
		
		NGUITools.Broadcast("Refresh");

		m_setup = true;
	}
	
	public void Drop()
	{
		// Runs while m_setup and m_ownerUnit are still set, because SetUnSelected needs both.
		SetUnSelected();
		
		m_portrait.SetSprite("Empty");
		m_portrait.color = Color.white;
		
		Object.Destroy(m_eye);
		m_eye = null;
		
		m_healthBar.SetSprite("Empty");
		m_manaBar.SetSprite("Empty");
		m_stamBar.SetSprite("Empty");
		m_aiText.text = string.Empty;

		NGUITools.Broadcast("Refresh");
		m_classIcon.SetSprite("Empty");
		
		m_selectedFrame.transform.localPosition = m_hidePosition;
		
		// Removal works with a new delegate instance because delegates compare equal by target and
		// method.
		m_button.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(OnPortraitDown);
		
		m_ownerUnit = null;
		m_dead = false;
		m_setup = false;
	}
	
	public void SetHP(float scaleRate)
	{
		m_healthBar.scale = new Vector3(scaleRate, 1.0f, 1.0f);
	}
	
	public void SetHP(int current, int max)
	{
		// The bar scales on x only. For example, 30 of 120 gives a scale of 0.25.
		float scaleRate = (float)current / (float)max;
		m_healthBar.scale = new Vector3(scaleRate, 1.0f, 1.0f);
	}
	
	public void SetMP(float scaleRate)
	{
		m_manaBar.scale = new Vector3(scaleRate, 1.0f, 1.0f);	
	}
	
	public void SetMP(int current, int max)
	{
		float scaleRate = (float)current / (float)max;
		m_manaBar.scale = new Vector3(scaleRate, 1.0f, 1.0f);	
	}
	
	public void SetSP(float scaleRate)
	{
		m_stamBar.scale = new Vector3(scaleRate, 1.0f, 1.0f);	
	}
	
	public void SetSP(int current, int max)
	{
		float scaleRate = (float)current / (float)max;
		m_stamBar.scale = new Vector3(scaleRate, 1.0f, 1.0f);	
	}
	
	public bool IsSetup()
	{
		return m_setup;
	}

	//--------------------------
	// UI messages
	//--------------------------
	private void OnPortraitDown(tk2dButton source)
	{
		HighLight();
	}
	
	public void HighLight()
	{
		// Auto units cannot be selected by tapping or by HighLight.
		if (m_tacticType == UnitDefine.UnitTacticType.SemiAuto || m_tacticType == UnitDefine.UnitTacticType.Manual)
		{
			if (m_ownerUnit != null && !m_dead)
			{
				m_ownerUnit.ShowSkillButton();
				
				m_arenaTeamList.UnSelectAll();
			
				SetSelected();	
			}
		}
	}
	
	public void PlayHurt()
	{
		animation.Play();
	}
	
	public void SetSelected()
	{
		if (m_setup)
		{
			// The "b" portrait is the selected variant, and SetUnSelected restores "a".
			m_portrait.SetSprite(m_ownerUnit.CharacterID() + "b");
			
			m_selectedFrame.transform.localPosition = m_showPosition;
			
			m_ownerUnit.ShowSelector();
			
			m_selected = true;
			
			m_eyeRoot.SetActive(false);
		}
	}
	
	public void SetUnSelected()
	{
		if (m_setup)
		{
			m_portrait.SetSprite(m_ownerUnit.CharacterID() + "a");
			
			m_selectedFrame.transform.localPosition = m_hidePosition;
			
			m_ownerUnit.HideSelector();
			
			m_selected = false;
			
			m_eyeRoot.SetActive(true);
		}
	}
	
	public void SetDead()
	{
		// The slot is unselected before being marked dead, and the grey tint and hidden eye stay
		// until Drop.
		SetUnSelected();
	
		m_portrait.color = Color.gray;
		
		m_dead = true;
		
		if (m_eye != null)
		{
			m_eye.SetActive(false);
		}
	}
	
	public void SetDisplayAggroMark(bool display)
	{
		m_aggroMark.gameObject.SetActive(display);	
	}
	
	public bool IsSelected()
	{
		return m_selected;
	}
	
	public Unit OwnerUnit()
	{
		return m_ownerUnit;
	}
}
