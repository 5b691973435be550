/*
 * Opens and closes the shop as a timed animation chain driven by Invoke: Show slides the scroll
 * in, OpenScroll unrolls it, and ShowBody loads the body prefab under this object and hands it
 * OnBodyClose and the cash display. When the body closes, the scroll rolls up and slides out, and
 * ScrollCloseDone destroys the body before calling the caller's close delegate.
 */
using UnityEngine;

public class UIShop : MonoBehaviour
{
    Camp.OnUICloseDelegate  m_onUICloseDelegate;
    UIShopBody m_shopBody = null;

    public  UICashDisplay   m_cashDisplay;

    public void Show(Camp.OnUICloseDelegate onUICloseDelegate)
    {
        m_onUICloseDelegate = onUICloseDelegate;
        animation.Play("SlidInScroll");
        // Invoke finds methods by their name string, so renaming any method in this chain silently
        // breaks it.
        Invoke("OpenScroll", 0.4f);
    }

    void OpenScroll()
    {
        Ekho.PlaySound(Hermes.GetSoundSpecific().m_openScrollSE);
        animation.Play("OpenScroll");
        Invoke("ShowBody", 0.55f);
    }

    void ShowBody()
    {
        GameObject shopBodyObject = Instantiate(Resources.Load(ResourcePath.ShopBodyObject), transform.position, Quaternion.identity) as GameObject;
        if (shopBodyObject != null)
        {
            shopBodyObject.transform.parent = this.transform;

            m_shopBody = shopBodyObject.GetComponent<UIShopBody>();
            m_shopBody.Initialize();
            m_shopBody.Show(OnBodyClose, m_cashDisplay);
        }
    }

    void OnBodyClose()
    {
        if (m_shopBody != null)
        {
            // Only hidden here, not destroyed, until the close animations finish.
            m_shopBody.gameObject.SetActive(false);
        }
        animation.Play("CloseScroll");
        Invoke("SlideOutScroll", 0.6f);
    }

    void SlideOutScroll()
    {
        animation.Play("SlidOutScroll");
        Invoke("ScrollCloseDone", 0.3f);
    }

    void ScrollCloseDone()
    {
        if (m_shopBody != null)
        {
            GameObject.Destroy(m_shopBody.gameObject);
            m_shopBody = null;
            Resources.UnloadUnusedAssets();
        }

        if (m_onUICloseDelegate != null)
        {
            m_onUICloseDelegate();
        }
    }
}
