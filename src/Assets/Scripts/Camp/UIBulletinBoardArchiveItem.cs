using UnityEngine;

/// <summary>
/// One archive row holding a dialogue ID; its label shows the localized "_title" text for that ID,
/// and a click passes the ID on unless the row has been dropped.
/// </summary>
public class UIBulletinBoardArchiveItem : MonoBehaviour 
{
	public delegate void ItemClickedDelegate(string ID);
	
	private string m_ID = string.Empty;
	
	public UILabel m_label;
	
	private ItemClickedDelegate m_itemClickedDelegate;
	
	public void Setup(string dialogueID, ItemClickedDelegate itemClickedDelegate)
	{
		m_ID = dialogueID;
		m_itemClickedDelegate = itemClickedDelegate;
		
		m_label.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.PlotTitle, GameDef.UsingLanguage, m_ID +"_title");

		// A missing title only logs a warning; the row stays clickable.
		if(string.IsNullOrEmpty(m_label.text))
		{
			Debug.LogWarning("Got a empty title for: "+ dialogueID);
		}

	}
	
	/// <summary>
	/// An empty ID makes OnClicked ignore presses on this row.
	/// </summary>
	public void Drop()
	{
		m_ID = string.Empty;
		m_label.text = "--";	
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	private void OnClicked()
	{
		if(m_itemClickedDelegate != null && !string.IsNullOrEmpty(m_ID))
		{
			m_itemClickedDelegate(m_ID);	
		}
	}
}
