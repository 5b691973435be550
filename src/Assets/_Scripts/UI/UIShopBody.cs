/*
 * Shop contents inside the scroll: Show stores the close callback and cash display, greys out a
 * product already owned, plays the uncover animation and allows input 0.4 s later. Closing plays
 * the cover animation and calls the stored callback 0.3 s after.
 */
using UnityEngine;

public class UIShopBody : MonoBehaviour
{
    Camp.OnUICloseDelegate  m_onUICloseDelegate = null;
    SaveTrunk               m_playerSaveTrunk = null;
    public  UICashDisplay   m_cashDisplay;

    public BoxCollider pro_doubleEXp;

    public GameObject blackmesh;

    bool m_enableOperation = false;

    public void Initialize()
    {
    }

    public void Show(Camp.OnUICloseDelegate onUICloseDelegate, UICashDisplay cashDisplay)
    {
        m_onUICloseDelegate = onUICloseDelegate;
        m_cashDisplay = cashDisplay;
        
        checkEnableProduct();
        animation.Play("HideScrollCover");
        Invoke("EnableOperation", 0.4f);
    }

    public void checkEnableProduct()
    {
        // When the saved flag is 1 the product's collider is disabled and the black mesh is shown;
        // any other value leaves both untouched, and nothing here turns them back on.
        if (PlayerPrefs.GetInt("DoubleEXPPackage", 0) == 1)
        {
            pro_doubleEXp.enabled = false;
            blackmesh.SetActive(true);
        }
    }

    public void Hide()
    {
        animation.Play("ShowScrollCover");
        Invoke("CallOnStorageCloseDelegate", 0.3f);
    }

    void EnableOperation()
    {
        m_enableOperation = true;
    }

    void DisableOperation()
    {
        m_enableOperation = false;
    }

    void OnCloseButton()
    {
        // Ignored until EnableOperation has run and after the first close, so Hide runs once per
        // opening.
        if (m_enableOperation)
        {
            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_closeButtonPressSE);
            
            DisableOperation();
            Hide();
        }
    }

    void CallOnStorageCloseDelegate()
    {
        if (m_onUICloseDelegate != null)
            m_onUICloseDelegate();
    }
}
