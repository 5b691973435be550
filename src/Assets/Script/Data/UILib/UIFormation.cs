/*
 * Plays an opening and closing sequence for a scroll that holds the team formation body, chaining
 * the steps with Invoke delays. Opening slides the scroll in, opens it after 0.4 s, and creates
 * the body 0.55 s later. Closing hides the body and closes the scroll, slides it out after 0.6 s,
 * and 0.3 s later destroys the body, unloads unused assets and calls the close callback. Invoke
 * finds each step by its method name, so renaming any step breaks the chain.
 */
using UnityEngine;

public class UIFormation : MonoBehaviour {
    public UICashDisplay m_cashDisplay;

    private Camp.OnUICloseDelegate m_onUICloseDelegate;
    private UIFormationBody m_formationBody;

    public void Show(Camp.OnUICloseDelegate onUICloseDelegate) {
        m_onUICloseDelegate = onUICloseDelegate;
        animation.Play("SlidInScroll");
        Invoke("OpenScroll", 0.4f);
    }

    private void OpenScroll() {
        SoundSpecific tempSoundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(tempSoundSpecific.m_openScrollSE);
        animation.Play("OpenScroll");
        Invoke("ShowFormation", 0.55f);
    }

    private void ShowFormation() {
        GameObject formationBodyObj = GameObject.Instantiate(Resources.Load(ResourcePath.TeamFormationBodyObject), transform.position, Quaternion.identity) as GameObject;
        if(formationBodyObj != null) {
            formationBodyObj.transform.parent = transform;
            NGUITools.AddChild(formationBodyObj);
            m_formationBody = formationBodyObj.GetComponent<UIFormationBody>();
            m_formationBody.Initialize(m_cashDisplay);
            m_formationBody.Show(OnFormationBodyClose);
        }
    }

    private void OnFormationBodyClose() {
        if(m_formationBody != null) {
            m_formationBody.gameObject.SetActive(false);
        }
        animation.Play("CloseScroll");
        Invoke("SlideOutScroll", 0.6f);
    }

    private void SlideOutScroll() {
        animation.Play("SlidOutScroll");
        Invoke("ScrollCloseDone", 0.3f);
    }

    private void ScrollCloseDone() {
        if(m_formationBody != null) {
            GameObject.Destroy(m_formationBody.gameObject);
            m_formationBody = null;
            Resources.UnloadUnusedAssets();
        }
        if(m_onUICloseDelegate != null) {
            m_onUICloseDelegate();
            // The tutorial check runs only when a close callback was given, and only after that
            // callback has run.
            TutoHelper.CheckAndRunTutorial(33);
        }
    }
}
