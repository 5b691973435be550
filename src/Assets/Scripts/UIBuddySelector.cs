/*
 * Shows one character from a list at a time, with left and right arrows that step through the list
 * and hide at either end. Each step redraws the sprite, shadow and name, notifies the owner
 * through the delegate set in Setup, then updates the arrows.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBuddySelector : MonoBehaviour
{
	public delegate void OnDisplayingCharacterChangedDelegate(SaveCharacter sc);
	private List<SaveCharacter> m_saveCharacters = new List<SaveCharacter>();
	public GameObject m_leftArrowBtn;
	public GameObject m_rightArrowBtn;
	/// <summary>
	/// Starts at 0 and is not reset by Setup, so a second Setup keeps the previous position.
	/// </summary>
	private int m_displayingIndex;
	public tk2dSpriteAnimator m_displayingCharacterSprite;
	public tk2dSpriteAnimator m_displayingCharacterSpriteShadow;
	public tk2dSprite m_displayingCharacterName;
	public UILabel m_displayingCharacterNameText;
	private UIBuddySelector.OnDisplayingCharacterChangedDelegate m_onDisplayingCharacterChangedDelegate;
	/// <summary>
	/// Stores the caller's list itself, so changes the caller makes to its elements show up here.
	/// </summary>
	public void Setup(List<SaveCharacter> saveCharacters, UIBuddySelector.OnDisplayingCharacterChangedDelegate onDisplayingCharacterChangedDelegate)
	{
		this.m_saveCharacters = saveCharacters;
		this.m_onDisplayingCharacterChangedDelegate = onDisplayingCharacterChangedDelegate;
		this.DisplayCurrentIndexCharacter();
		this.RefreshArrows();
	}
	private void DisplayCurrentIndexCharacter()
	{
		// An out-of-range index, such as any index on an empty list, leaves the previous visuals
		// untouched.
		if (this.m_saveCharacters.Count > this.m_displayingIndex)
		{
			this.m_displayingCharacterSprite.Play(this.m_saveCharacters[this.m_displayingIndex].m_unitID);
			this.m_displayingCharacterSpriteShadow.Play(this.m_saveCharacters[this.m_displayingIndex].m_unitID);
			this.m_displayingCharacterName.SetSprite(this.m_saveCharacters[this.m_displayingIndex].m_unitID);
			// The name text is filled only for English; other languages leave the label empty
			// while the name sprite set above still shows.
			if (GameDef.UsingLanguage == GameDef.Language.en)
			{
				this.m_displayingCharacterNameText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, GameDef.UsingLanguage, this.m_saveCharacters[this.m_displayingIndex].m_unitID + "_name");
			}
			else
			{
				this.m_displayingCharacterNameText.text = string.Empty;
			}
			NGUITools.Broadcast("Refresh");
		}
	}
	/// <summary>
	/// With one character both arrows hide. With an empty list, Count - 1 is -1, so the right arrow
	/// also hides.
	/// </summary>
	private void RefreshArrows()
	{
		if (this.m_displayingIndex == 0)
		{
			this.m_leftArrowBtn.SetActive(false);
		}
		else
		{
			this.m_leftArrowBtn.SetActive(true);
		}
		if (this.m_displayingIndex >= this.m_saveCharacters.Count - 1)
		{
			this.m_rightArrowBtn.SetActive(false);
		}
		else
		{
			this.m_rightArrowBtn.SetActive(true);
		}
	}
	/// <summary>
	/// The index moves and the view redraws before the delegate fires, so DisplayingCharacter
	/// inside the callback returns the new character.
	/// </summary>
	private void OnRightArrow()
	{
		if (this.m_displayingIndex < this.m_saveCharacters.Count - 1)
		{
			this.m_displayingIndex++;
			this.DisplayCurrentIndexCharacter();
			if (this.m_onDisplayingCharacterChangedDelegate != null)
			{
				this.m_onDisplayingCharacterChangedDelegate(this.DisplayingCharacter());
			}
			this.RefreshArrows();
		}
	}
	private void OnLeftArrow()
	{
		if (this.m_displayingIndex > 0)
		{
			this.m_displayingIndex--;
			this.DisplayCurrentIndexCharacter();
			if (this.m_onDisplayingCharacterChangedDelegate != null)
			{
				this.m_onDisplayingCharacterChangedDelegate(this.DisplayingCharacter());
			}
			this.RefreshArrows();
		}
	}
	public int DisplayingCharacterIndex()
	{
		return this.m_displayingIndex;
	}
	/// <summary>
	/// The list indexer throws if the list is empty or the index is past its end.
	/// </summary>
	public SaveCharacter DisplayingCharacter()
	{
		return this.m_saveCharacters[this.m_displayingIndex];
	}
}
