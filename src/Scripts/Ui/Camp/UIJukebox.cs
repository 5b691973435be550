/*
 * Opens and closes the jukebox as a timed chain of Invoke calls by method name. It slides in,
 * waits 0.4 s and opens the scroll, then after 0.55 s loads and shows a new UIJukeboxBody. When
 * the body closes, it is hidden, the scroll closes and slides out, and 0.9 s later the body is
 * destroyed, unused assets are unloaded and the close callback runs. Renaming any of these methods
 * breaks the chain.
 */
using UnityEngine;

public class UIJukebox : MonoBehaviour
{
    Camp.OnUICloseDelegate  m_onUICloseDelegate;
    UIJukeboxBody           m_jukeboxBody = null;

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
        GameObject jukeboxBodyObject = Instantiate(Resources.Load(ResourcePath.JukeboxBodyObject), transform.position, Quaternion.identity) as GameObject;
        if (jukeboxBodyObject != null)
        {
            jukeboxBodyObject.transform.parent = this.transform;

            m_jukeboxBody = jukeboxBodyObject.GetComponent<UIJukeboxBody>();
            m_jukeboxBody.Initialize();
            m_jukeboxBody.Show(OnBodyClose);
        }
    }

    void OnBodyClose()
    {
        if (m_jukeboxBody != null)
        {
            m_jukeboxBody.gameObject.SetActive(false);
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
        if (m_jukeboxBody != null)
        {
            GameObject.Destroy(m_jukeboxBody.gameObject);
            m_jukeboxBody = null;
            // Runs only after the body is destroyed, so its assets can be freed.
            Resources.UnloadUnusedAssets();
        }

        if (m_onUICloseDelegate != null)
        {
            m_onUICloseDelegate();
        }
    }
}
