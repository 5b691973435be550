/*
 * Initialize builds the track list once and shows the first track. Show stores the close callback
 * and allows input 0.4 s later, after the cover animation. Previous and next wrap around the list,
 * and play plays the shown track. Close blocks input and calls the callback 0.3 s after the cover
 * returns.
 */
using UnityEngine;
using System.Collections.Generic;

// The jukebox: pages through the camp's music and the music of the sections the player has cleared,
// and plays the one shown as the camp's music.
public class UIJukeboxBody : MonoBehaviour
{
    public  UILabel             m_trackLabel;
    public  UILabel             m_trackNumLabel;

    Camp.OnUICloseDelegate      m_onUICloseDelegate = null;
    bool                        m_enableOperation = false;

    List<string>                m_tracks = new List<string>();
    int                         m_index = 0;

    public void Initialize()
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);

        SoundSpecific ss = Hermes.GetSoundSpecific();
        AddTrack(ss.m_campDayBGM1);
        AddTrack(ss.m_campDayBGM2);
        AddTrack(ss.m_campNightBGM1);
        AddTrack(ss.m_campNightBGM2);

        SaveTrunk st = SLWiz.GetSave();
        ChapterCollection chapterCollection = Hermes.GetChapterCollection();
        // A main-line section counts as cleared when its 0-based chapter index is below
        // m_chapterProgress, or equal to it with a 1-based section number below m_sectionProgress.
        // With progress 1 and 3, all of chapter index 0 is added, plus sections 1 and 2 of chapter
        // index 1.
        for (int c = 0; c < chapterCollection.m_chapterList.Count; c++)
        {
            List<SectionData> sections = chapterCollection.m_chapterList[c].m_sectionList;
            for (int s = 1; s <= sections.Count; s++)
            {
                if (c < st.m_chapterProgress || (c == st.m_chapterProgress && s < st.m_sectionProgress))
                    AddSectionTracks(sections[s - 1]);
            }
        }
        for (int c = 0; c < chapterCollection.m_subChapterList.Count; c++)
        {
            List<SectionData> sections = chapterCollection.m_subChapterList[c].m_sectionList;
            for (int s = 1; s <= sections.Count; s++)
            {
                // Each sub chapter has its own progress, and its sections numbered below that
                // progress are added.
                if (s < st.m_subLineProgress[c])
                    AddSectionTracks(sections[s - 1]);
            }
        }

        RefreshDisplay();
    }

    void AddSectionTracks(SectionData sectionData)
    {
        AddTrack(sectionData.m_sectionBGM);
        foreach (SectionWaveData wave in sectionData.m_waveList)
        {
            AddTrack(wave.m_waveBGM);
        }
    }

    void AddTrack(string clipName)
    {
        // Empty names and names already listed are skipped, so a clip shared by several sections
        // or waves appears once, at its first place.
        if (!string.IsNullOrEmpty(clipName) && !m_tracks.Contains(clipName))
            m_tracks.Add(clipName);
    }

    void RefreshDisplay()
    {
        m_trackLabel.text = m_tracks[m_index];
        m_trackNumLabel.text = (m_index + 1).ToString() + "/" + m_tracks.Count.ToString();
    }

    public void Show(Camp.OnUICloseDelegate onUICloseDelegate)
    {
        m_onUICloseDelegate = onUICloseDelegate;

        animation.Play("HideScrollCover");
        Invoke("EnableOperation", 0.4f);
    }

    public void Hide()
    {
        animation.Play("ShowScrollCover");
        Invoke("CallOnJukeboxCloseDelegate", 0.3f);
    }

    void EnableOperation()
    {
        m_enableOperation = true;
    }

    void DisableOperation()
    {
        m_enableOperation = false;
    }

    void OnPrevButton()
    {
        if (m_enableOperation)
        {
            Ekho.PlaySound(Hermes.GetSoundSpecific().m_buttonPressSE);
            // Adding Count before subtracting keeps the value non-negative: with 6 tracks, index 0
            // goes to 5.
            m_index = (m_index + m_tracks.Count - 1) % m_tracks.Count;
            RefreshDisplay();
        }
    }

    void OnNextButton()
    {
        if (m_enableOperation)
        {
            Ekho.PlaySound(Hermes.GetSoundSpecific().m_buttonPressSE);
            m_index = (m_index + 1) % m_tracks.Count;
            RefreshDisplay();
        }
    }

    void OnPlayButton()
    {
        if (m_enableOperation)
        {
            // Play plays no button press sound, only the music.
            Ekho.PlayMusic(m_tracks[m_index]);
        }
    }

    void OnCloseButton()
    {
        if (m_enableOperation)
        {
            Ekho.PlaySound(Hermes.GetSoundSpecific().m_closeButtonPressSE);

            // Input is blocked before the cover animation starts, so further presses during it do
            // nothing.
            DisableOperation();
            Hide();
        }
    }

    void CallOnJukeboxCloseDelegate()
    {
        if (m_onUICloseDelegate != null)
            m_onUICloseDelegate();
    }
}
