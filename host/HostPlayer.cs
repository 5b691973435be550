// The player at the device, as far as the host stands in for one: each second it answers whatever waits for a
// tap (the first launch's language, a tutorial, a plot, a dialog, the score board) the way a tap on the button
// would (NGUI sends the button's message to its target). In the camp it taps the NPC who leads on, as a finger
// does (Input.Tap), taps through its lines, and on the map picks the next section.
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

        // While an NPC speaks, a tap in front of the camp goes on to the next line.
        Camp camp = FindObjectOfType<Camp>();
        if (camp != null && camp.m_npcLineTrigger.activeInHierarchy)
        {
            Debug.Log("[Player] taps the next line");
            Input.Tap(camp.m_npcLineTrigger.collider);
            return;
        }

        // A few seconds after the camp opens, tap the NPC who leads on (the map, or on to 0-2), once a visit.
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
            NPC guide = System.Array.Find(camp.m_NPCs, npc =>
            {
                NPCData.ActType act = npc.ID() != "" ? Hermes.GetNPCData(npc.ID()).m_actType : NPCData.ActType.None;
                return act == NPCData.ActType.EnterArena || act == NPCData.ActType.Enter0_2;
            });
            Debug.Log("[Player] taps " + guide.ID());
            m_walkedCamp = camp;
            Input.Tap(guide.collider);
        }
    }

    // What the player sees change, logged as it changes: the logo, the black screen and the loading screen,
    // the scene's mage once GameWiz has found it, the chapter title, the camp opening, the NPCs' lines, and the music.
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
        NPC speaker = camp != null ? System.Array.Find(camp.m_NPCs, npc => npc.ID() != "" && npc.m_lineBubble.activeInHierarchy) : null;
        See("line", speaker != null ? speaker.ID() + ": " + speaker.m_lineLabel.text
            : camp != null && camp.m_campMover.m_lineBubble.activeInHierarchy && camp.m_campMover.m_lineLabel.text != "" ? "player: " + camp.m_campMover.m_lineLabel.text : null);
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
