/*
 * Drives the storage screen's scroll as a chain of timed Invoke calls: Show slides it in,
 * OpenScroll unrolls it 0.4 s later, and ShowBody instantiates the storage body 0.55 s after that,
 * initializes it and passes OnBodyClose. On close the body is hidden, the scroll rolls up and
 * slides out, and ScrollCloseDone destroys the body and calls the stored delegate.
 */
using UnityEngine;

public class UIStorage : MonoBehaviour
{
    Camp.OnUICloseDelegate  m_onUICloseDelegate;
    UIStorageBody           m_storageBody = null;
    


    public void Show(Camp.OnUICloseDelegate onUICloseDelegate)
    {
        m_onUICloseDelegate = onUICloseDelegate;
        animation.Play("SlidInScroll");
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
        GameObject storageBodyObject = Instantiate(Resources.Load(ResourcePath.StorageBodyObject), transform.position, Quaternion.identity) as GameObject;
        if (storageBodyObject != null)
        {
            storageBodyObject.transform.parent = this.transform;
            NGUITools.AddChild(storageBodyObject);

            m_storageBody = storageBodyObject.GetComponent<UIStorageBody>();
            m_storageBody.Initialize();
            m_storageBody.Show(OnBodyClose);
        }
    }

    void OnBodyClose()
    {
        if (m_storageBody != null)
        {
            // Hidden at once so it vanishes during the close animation; destruction waits for
            // ScrollCloseDone.
            m_storageBody.gameObject.SetActive(false);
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
        if (m_storageBody != null)
        {
            GameObject.Destroy(m_storageBody.gameObject);
            m_storageBody = null;
            // Runs only when a body was created, after its instance is destroyed.
            Resources.UnloadUnusedAssets();
        }

        if (m_onUICloseDelegate != null)
        {
            m_onUICloseDelegate();
        }
    }
}
