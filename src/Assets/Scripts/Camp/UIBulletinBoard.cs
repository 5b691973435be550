using UnityEngine;

/// <summary>
/// Runs the bulletin board's open and close sequence with timed steps. Show plays the slide-in
/// animation and after 0.45 seconds builds the body from a resource. When the body reports closing,
/// it is hidden, the slide-out plays, and after 0.6 seconds it is destroyed, unused assets are
/// unloaded, and the caller's close delegate runs.
/// </summary>
public class UIBulletinBoard : MonoBehaviour 
{
	private Camp.OnUICloseDelegate m_onUICloseDelegate = null;
	
	/// <summary>
	/// Exists only between ShowBulletinBoardBody and CloseBulletinBoardDone; it is null before the
	/// first show and after close.
	/// </summary>
	private UIBulletinBoardBody m_bulletinBoardBody;
	
	public UICashDisplay m_cashDisplay;
	
	public CampSceneMage m_campSceneMage;
	public Camp m_camp;
	
	public void Show(Camp.OnUICloseDelegate onUICloseDelegate)
	{
		m_onUICloseDelegate = onUICloseDelegate;

		animation.Play("BulletinBoardSlideIn");
		
		// Delay lets the slide-in animation play before the body is created.
		Invoke("ShowBulletinBoardBody",0.45f);		
	}
	
	private void ShowBulletinBoardBody()
	{
		GameObject bulletinBoardBodyObj = Instantiate(Resources.Load(ResourcePath.BulletinBoardBodyObject), transform.position, Quaternion.identity) as GameObject;
		if (bulletinBoardBodyObj != null) 
		{
			bulletinBoardBodyObj.transform.parent = transform;
			NGUITools.AddChild(bulletinBoardBodyObj);
			m_bulletinBoardBody = bulletinBoardBodyObj.GetComponent<UIBulletinBoardBody>();

			// The body receives the camp's plot-dialogue player and the camp, then the cash
			// display and scene object for its own use.
			m_bulletinBoardBody.Initialize(m_camp.PlayPlotDialogue, m_camp);
			m_bulletinBoardBody.Show(OnBulletinBoardBodyClose,m_cashDisplay, m_campSceneMage);
		}
	}
	
	private void OnBulletinBoardBodyClose()
	{		
		
		if(m_bulletinBoardBody != null)
		{
			// Body is hidden right away but kept until the slide-out finishes.
			m_bulletinBoardBody.gameObject.SetActive(false);
		}

		animation.Play("BulletinBoardSlideOut");
		
		Invoke("CloseBulletinBoardDone",0.6f);			
	}
	
	
	private void CloseBulletinBoardDone()
	{
		if(m_bulletinBoardBody != null)
		{
			// Destroying the body and clearing the field makes the next Show build a fresh one.
			Destroy(m_bulletinBoardBody.gameObject);
			m_bulletinBoardBody = null;
			
			Resources.UnloadUnusedAssets();
		}
		
		// Close delegate runs even when no body was present.
		if(m_onUICloseDelegate != null)
		{
			m_onUICloseDelegate();	
		}
	}
	
	/// <summary>
	/// Both archive calls use the body directly, so they are valid only while it exists.
	/// </summary>
	public void HideArchive()
	{
		m_bulletinBoardBody.HideArchive();
	}
	
	public void ShowArchive()
	{
		m_bulletinBoardBody.ShowArchive();
	}
	
	
}
