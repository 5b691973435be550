/*
 * Shows the camp map as an animated scroll, moved along by a chain of Invoke calls. Show slides
 * the scroll in, OpenScroll plays the open sound and unrolls it, and ShowBody instantiates the map
 * body under this object and hands it two callbacks. A chosen section goes straight to
 * m_campSceneMage. A close request runs the chain backward through OnBodyClose, SlideOutScroll and
 * ScrollCloseDone, which destroys the body and then calls the delegate given to Show.
 */
using UnityEngine;

public class UIMap : MonoBehaviour
{
    public CampSceneMage    m_campSceneMage;

    Camp.OnUICloseDelegate  m_onUICloseDelegate;
    UIMapBody               m_mapBody = null;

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
        GameObject mapBodyObject = Instantiate(Resources.Load(ResourcePath.MapBodyObject), transform.position, Quaternion.identity) as GameObject;
        // If the body fails to load, nothing can call OnBodyClose, so the close delegate is never
        // called.
        if (mapBodyObject != null)
        {
            mapBodyObject.transform.parent = this.transform;

            m_mapBody = mapBodyObject.GetComponent<UIMapBody>();
            m_mapBody.Initialize();
            m_mapBody.Show(OnBodyClose, OnSectionSelected);
        }
    }

    void OnSectionSelected(ChapterCollection.LineType lineType, int chapter, int section)
    {
        m_campSceneMage.PlayChapterSection(lineType, chapter, section);
    }

    void OnBodyClose()
    {
        if (m_mapBody != null)
        {
            m_mapBody.gameObject.SetActive(false);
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
        if (m_mapBody != null)
        {
            GameObject.Destroy(m_mapBody.gameObject);
            m_mapBody = null;
            Resources.UnloadUnusedAssets();
        }

        if (m_onUICloseDelegate != null)
        {
            m_onUICloseDelegate();
        }
    }
}
