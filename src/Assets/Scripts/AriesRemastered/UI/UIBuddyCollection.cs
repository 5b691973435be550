/*
 * Runs the buddy collection scroll as a chain of fixed Invoke delays. Show slides the scroll in,
 * OpenScroll plays the open sound and animation after 0.4 s, and ShowBody instantiates the body
 * prefab under this transform after a further 0.55 s. ShowBody then hands the body OnBodyClose and
 * the cash display. Closing runs in reverse: the body is hidden, the scroll closes and slides out,
 * and after 0.9 s the body is destroyed and the caller's delegate runs.
 */
using UnityEngine;

public class UIBuddyCollection : MonoBehaviour {
	//--------------------------
	// UI Elements
	//--------------------------
	private Camp.OnUICloseDelegate	m_onUICloseDelegate;
	
	private UIBuddyCollectionBody	m_buddyCollectionBody;
	
	public UICashDisplay			m_cashDisplay;
	
	public void Show(Camp.OnUICloseDelegate onUICloseDelegate)
	{
		m_onUICloseDelegate = onUICloseDelegate;
		
		// First slide in scroll.
		animation.Play("SlidInScroll");
		Invoke("OpenScroll", 0.4f);
	}
	
	//--------------------------
	// Input handlers
	//--------------------------
	private void OpenScroll()
	{
		SoundSpecific ss = Hermes.GetSoundSpecific();
		
		Ekho.PlaySound(ss.m_openScrollSE);
		
		animation.Play("OpenScroll");
		Invoke("ShowBody", 0.55f);
	}
	 
	private void ShowBody()
	{
		GameObject BuddyCollectionBodyGameObject = Instantiate(
			Resources.Load(ResourcePath.BuddyCollectionBodyObject),
			transform.position,
			Quaternion.identity
			) as GameObject;
		
		if (BuddyCollectionBodyGameObject != null)
		{
			BuddyCollectionBodyGameObject.transform.parent = transform;
	        NGUITools.AddChild(BuddyCollectionBodyGameObject);
			
			// The body is expected to carry UIBuddyCollectionBody, and it must be initialized
			// before Show.
			m_buddyCollectionBody = BuddyCollectionBodyGameObject.GetComponent<UIBuddyCollectionBody>();
			
			m_buddyCollectionBody.Initialize();
			
			m_buddyCollectionBody.Show(new Camp.OnUICloseDelegate(OnBodyClose), m_cashDisplay);
		}
	}
	
	private void OnBodyClose()
	{
		if (m_buddyCollectionBody != null)
		{
			// Only deactivated here so it vanishes before the close animation, and it is destroyed
			// later in ScrollCloseDone.
			m_buddyCollectionBody.gameObject.SetActive(false);
		}

		animation.Play("CloseScroll");
		Invoke("SlideOutScroll", 0.6f);
	}

	private void SlideOutScroll()
	{
		animation.Play("SlidOutScroll");
		Invoke("ScrollCloseDone", 0.3f);
	}
		
	private void ScrollCloseDone()
	{
		if (m_buddyCollectionBody != null)
		{
			Destroy(m_buddyCollectionBody.gameObject);
			m_buddyCollectionBody = null;
			
			// Unload buddy image.
			Resources.UnloadUnusedAssets();
		}
		
		// The caller is told last, after cleanup.
		if (m_onUICloseDelegate != null)
			m_onUICloseDelegate();   
	}
}
