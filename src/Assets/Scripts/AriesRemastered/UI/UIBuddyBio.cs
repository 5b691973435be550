/*
 * Holds a buddy's bio label. SetBioText replaces the text and broadcasts "Refresh" to NGUI
 * objects, and Show and Hide toggle the object's active state.
 */
using UnityEngine;

public class UIBuddyBio : MonoBehaviour 
{
	//--------------------------
	// UI Components
	//--------------------------
	public UILabel 		m_bioText;	
	
	//--------------------------
	// Public methods
	//--------------------------
	public void SetBioText(string bioStr)
	{
		m_bioText.text = bioStr;
		NGUITools.Broadcast("Refresh");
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
