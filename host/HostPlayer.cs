// The player at the device, as far as the host stands in for one: each second it answers whatever waits for a
// tap (the first launch's language, a tutorial, a plot, a dialog, the score board) the way a tap on the button
// would (NGUI sends the button's message to its target), and in the camp it picks the next section on the map.
// Everything else the game does by itself. Each tap is logged, and what the player sees change.
using System.Collections.Generic;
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

    // What the player sees change, logged as it changes: the logo, the black screen and the loading screen,
    // the scene's mage once GameWiz has found it, the chapter title, the camp opening, and the music.
    readonly Dictionary<string, string> m_seen = new Dictionary<string, string> { { "loading screen", "hidden" } };

    void LateUpdate()
    {
        GameObject logo = GameObject.Find("LogoCam");
        See("logo", logo != null ? logo.animation.LastPlayed : null);
        GameWiz wiz = GameWiz.instance;
        Animation blackScreen = wiz != null ? wiz.m_blackScreen.animation : null;
        See("black screen", blackScreen != null ? blackScreen.Played.Count.ToString() : null, blackScreen != null ? blackScreen.LastPlayed : null);
        See("loading screen", FindObjectOfType<Loading>() != null ? "shown" : "hidden");
        GameObject mage = GameObject.FindGameObjectWithTag("SceneMage");
        See("scene mage", wiz != null && mage != null && !wiz.IsInvoking("SeachForNewSceneMage") ? mage.name : null);
        ChapterTitle title = FindObjectOfType<ChapterTitle>();
        See("chapter title", title != null ? title.m_chapterNum.spriteName : null);
        Camp camp = FindObjectOfType<Camp>();
        See("camp", camp != null && camp.collider.enabled ? "open, cash " + camp.m_cashDisplay.m_cashLabel.text + ", NPCs "
            + string.Join(" ", System.Array.FindAll(System.Array.ConvertAll(camp.m_NPCs, npc => npc.ID()), id => id != "")) : null);
        See("music", Ekho.m_audioSourceMainBGMChannel != null && Ekho.m_audioSourceMainBGMChannel.clip != null ? Ekho.m_audioSourceMainBGMChannel.clip.name : null);
    }

    void See(string what, string state, string shown = null)
    {
        string seen;
        if (m_seen.TryGetValue(what, out seen) && seen == state) return;
        m_seen[what] = state;
        if (state != null) Debug.Log("[Host] " + what + ": " + (shown ?? state));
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
