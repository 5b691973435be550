/*
 * One slot in the formation arrangement. It shows an empty tile, or an animated character with a
 * numbered tactic label. It reports its m_nodeIndex when pressed, but only if a press delegate is
 * set and the slot is usable.
 */
using UnityEngine;

public class UIFormationNode : MonoBehaviour 
{
	public delegate void OnPressDelegate(int nodeIndex);
	private OnPressDelegate m_onPressDelegate;

	public int m_nodeIndex=-1;
	public tk2dSpriteAnimator m_nodeCharacterSprite;
	public tk2dButton m_button;
	public tk2dSprite m_buttonSprite;
	public UILabel m_tagText;


	public void Initial(OnPressDelegate onPressDelegate)
	{
		m_onPressDelegate = onPressDelegate;
	}
	
	/// <summary>
	/// Starts false, so presses are ignored until SetNodeUsable(true) is called, even after Initial
	/// has supplied a delegate.
	/// </summary>
	private bool m_usable = false;
	private void OnNodePress()
	{
		if((m_onPressDelegate!=null)&&m_usable)
		{
			m_onPressDelegate(m_nodeIndex);
		}
	}
	
	public void ClearNode()
	{
		m_button.buttonPressedSprite = "t0";
		m_button.buttonUpSprite = "t0";
		m_buttonSprite.SetSprite("t0");
		// UpdateSpriteIds applies the new up and pressed sprite names to the button.
		m_button.UpdateSpriteIds();
		
		m_nodeCharacterSprite.Stop();
		m_nodeCharacterSprite.Sprite.SetSprite("Empty");
		m_tagText.text = string.Empty;

        NGUITools.Broadcast("Refresh");
	}
	
	public void SetNode(string characterID, UnitDefine.UnitTacticType tactics, int partyOrder)
	{
		m_button.buttonPressedSprite = "t2";
		m_button.buttonUpSprite = "t2";
		m_buttonSprite.SetSprite("t2");
		m_button.UpdateSpriteIds();
		
		// The character ID is used directly as the animation clip name.
		m_nodeCharacterSprite.Play(characterID);

        // partyOrder is zero-based and shown one-based, so order 0 is shown as "1 - " followed by
        // the tactic name. Any tactic other than SemiAuto or Manual is labelled auto.
        if (tactics == UnitDefine.UnitTacticType.SemiAuto)
        {
            m_tagText.text =  (partyOrder+1).ToString() + " - " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "semiAuto");
        }
        else if (tactics == UnitDefine.UnitTacticType.Manual)
        {
            m_tagText.text = (partyOrder + 1).ToString() + " - " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "manual");
        }
        else
        {
            m_tagText.text = (partyOrder + 1).ToString() + " - " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "auto");
        }
	}
	
	/// <summary>
	/// Unusable slots are faded to alpha 0.2, and their button component is disabled as well as
	/// being blocked by m_usable.
	/// </summary>
	public void SetNodeUsable(bool usable)
	{
		m_usable = usable;
		
		if(usable)
		{
			m_buttonSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			m_button.enabled = true;
		}
		else
		{
			m_buttonSprite.color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
			m_button.enabled = false;
		}
	}
}
