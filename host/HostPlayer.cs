// The player at the device, as far as the host stands in for one: each second it answers whatever waits for a
// tap (the first launch's language, a tutorial, a plot, a dialog, the score board) the way a tap on the button
// would (NGUI sends the button's message to its target), and in the camp it picks the next section on the map.
// Everything else the game does by itself. Each tap is logged.
using UnityEngine;

public class HostPlayer : MonoBehaviour
{
    float m_nextTap;
    float m_campSince = -1f;
    Camp m_walkedCamp;

    void Update()
    {
        if (Time.realtimeSinceStartup < m_nextTap)
        {
            return;
        }
        m_nextTap = Time.realtimeSinceStartup + 1f;

        if (Tap<LangSelectDialog>("OnEnBtn") || Tap<TutorialInterface>("Pressed") || Tap<PlotDialogue>("OnContinueButton")
            || Tap<SelectDialog>("OnRightButton") || Tap<UIArenaScoreBoardBody>("OnContinueButton") || Tap<MissionFailed>("OnContinueButton")
            || Tap<UIMapBody>("OnPlayButton"))
        {
            return;
        }

        // A few seconds after the camp opens, go to the map (what the map's NPC opens), once a visit.
        Camp camp = FindObjectOfType<Camp>();
        if (camp == null || camp == m_walkedCamp || !camp.collider.enabled)
        {
            m_campSince = -1f;
        }
        else if (m_campSince < 0f)
        {
            m_campSince = Time.realtimeSinceStartup;
        }
        else if (Time.realtimeSinceStartup - m_campSince > 3f)
        {
            Debug.Log("[Player] walks to the map");
            m_walkedCamp = camp;
            camp.OpenUI(NPCData.ActType.EnterArena);
        }
    }

    bool Tap<T>(string message) where T : Component
    {
        T target = FindObjectOfType<T>();
        if (target == null)
        {
            return false;
        }
        Debug.Log("[Player] taps " + typeof(T).Name + "." + message);
        target.SendMessage(message);
        return true;
    }
}
