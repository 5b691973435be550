/*
 * Builds the list of sections the player can play on one story line and lets the player page
 * through it. ShowLine collects, chapter by chapter, each section that progress has opened and
 * that has waves in the current mode, then selects the newest one. RefreshDisplay shows the
 * selected entry, and the button handlers switch the line or the page. The play and close buttons
 * pass the choice, or the close, to the delegates given to Show. Operation is locked until shortly
 * after Show, and again after a play or close press.
 */
using UnityEngine;
using System.Collections.Generic;

// The map: pages through the sections of the main line or of the sub lines that the save's progress has
// opened (story or advance mode), and plays the one shown.
public class UIMapBody : MonoBehaviour
{
    public delegate void OnSectionSelectDelegate(ChapterCollection.LineType lineType, int chapter, int section);

    public  UILabel                 m_sectionLabel;
    public  UILabel                 m_titleLabel;
    public  GameObject              m_newMark;

    Camp.OnUICloseDelegate          m_onUICloseDelegate = null;
    OnSectionSelectDelegate         m_onSectionSelectDelegate = null;
    SaveTrunk                       m_playerSaveTrunk = null;
    bool                            m_enableOperation = false;

    ChapterCollection.LineType      m_lineType = ChapterCollection.LineType.Main;
    /// <summary>
    /// Each entry holds a zero-based chapter index and a one-based section number. The section
    /// number matches the numbering shown on the label and passed to the select delegate.
    /// </summary>
    List<int[]>                     m_sections = new List<int[]>();    // {chapter, section}
    /// <summary>
    /// Index into m_sections. It is -1 when the line has no open section, and the refresh, paging
    /// and play paths each guard against that value.
    /// </summary>
    int                             m_index = 0;

    public void Initialize()
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);

        m_playerSaveTrunk = SLWiz.GetSave();
        ShowLine(ChapterCollection.LineType.Main);
    }

    public void Show(Camp.OnUICloseDelegate onUICloseDelegate, OnSectionSelectDelegate onSectionSelectDelegate)
    {
        m_onUICloseDelegate = onUICloseDelegate;
        m_onSectionSelectDelegate = onSectionSelectDelegate;

        animation.Play("HideScrollCover");
        // Buttons stay inert until EnableOperation runs, 0.4 seconds after the cover animation
        // starts.
        Invoke("EnableOperation", 0.4f);
    }

    public void Hide()
    {
        animation.Play("ShowScrollCover");
        // The close delegate is called 0.3 seconds after the cover animation starts.
        Invoke("CallOnMapCloseDelegate", 0.3f);
    }

    // Lists the open sections of the line and shows the newest one.
    void ShowLine(ChapterCollection.LineType lineType)
    {
        bool advance = m_playerSaveTrunk.m_hasSwitchToInstanceMode;
        ChapterCollection chapterCollection = Hermes.GetChapterCollection();
        List<ChapterData> chapters = (lineType == ChapterCollection.LineType.Main) ? chapterCollection.m_chapterList : chapterCollection.m_subChapterList;

        // m_lineType must be set before the loop, because OpenSectionCount reads it to choose
        // between main-line and sub-line progress.
        m_lineType = lineType;
        m_sections.Clear();
        // Only sections with waves in the mode are played: the prologue has no advance waves, and the
        // main line's last chapter (the camp after the main line is complete) has none at all
        for (int c = 0; c < chapters.Count; c++)
        {
            // The open count is capped by the chapter's real section count. With main-line chapter
            // progress 2 and section progress 3, chapters 0 and 1 list all their sections, chapter
            // 2 lists sections 1 to 3, and later chapters list none.
            int openCount = Mathf.Min(OpenSectionCount(c, advance), chapters[c].m_sectionList.Count);
            for (int s = 1; s <= openCount; s++)
            {
                SectionData sectionData = chapters[c].m_sectionList[s - 1];
                if ((advance ? sectionData.m_advanceModeWaveList : sectionData.m_waveList).Count > 0)
                    m_sections.Add(new int[] { c, s });
            }
        }
        // Selection starts on the newest open section; an empty list gives -1.
        m_index = m_sections.Count - 1;

        RefreshDisplay();
    }

    int OpenSectionCount(int chapter, bool advance)
    {
        SaveTrunk st = m_playerSaveTrunk;
        if (m_lineType == ChapterCollection.LineType.Main)
        {
            int chapterProgress = advance ? st.m_advanceChapterProgress : st.m_chapterProgress;
            int sectionProgress = advance ? st.m_advanceSectionProgress : st.m_sectionProgress;

            if (chapter < chapterProgress)
                return int.MaxValue;
            return (chapter == chapterProgress) ? sectionProgress : 0;
        }
        // Sub-line progress is kept per chapter, so each progress array needs an entry for every
        // sub chapter.
        return advance ? st.m_advanceSubLineProgress[chapter] : st.m_subLineProgress[chapter];
    }

    void RefreshDisplay()
    {
        if (m_index < 0)    // no section of the line is open: nothing to show or play
        {
            m_sectionLabel.text = m_titleLabel.text = string.Empty;
            m_newMark.SetActive(false);
            return;
        }
        int chapter = m_sections[m_index][0];
        int section = m_sections[m_index][1];
        // Main chapters show their index and sub chapters a letter, so sub chapter 2, section 1
        // reads C-1.
        string chapterName = (m_lineType == ChapterCollection.LineType.Main) ? chapter.ToString() : ((char)('A' + chapter)).ToString();
        SectionData sectionData = Hermes.GetChapterCollection().GetSectionData(m_lineType, chapter, section);

        m_sectionLabel.text = chapterName + "-" + section.ToString();
        m_titleLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.PlotTitle, GameDef.UsingLanguage, sectionData.m_sectionPlotID + "_title");
        // The new mark is checked against the progress of the mode the save is currently in.
        m_newMark.SetActive(m_playerSaveTrunk.m_hasSwitchToInstanceMode ? m_playerSaveTrunk.IsNewestAdvanceProgress(m_lineType, chapter, section)
                                                                        : m_playerSaveTrunk.IsNewestNormalProgress(m_lineType, chapter, section));
    }

    void EnableOperation()
    {
        m_enableOperation = true;
    }

    void DisableOperation()
    {
        m_enableOperation = false;
    }

    void OnMainLineButton()
    {
        // Pressing the tab of the line already shown does nothing.
        if (m_enableOperation && m_lineType != ChapterCollection.LineType.Main)
        {
            Ekho.PlaySound(Hermes.GetSoundSpecific().m_tabPressSE);
            ShowLine(ChapterCollection.LineType.Main);
        }
    }

    void OnSubLineButton()
    {
        if (m_enableOperation && m_lineType != ChapterCollection.LineType.Sub)
        {
            Ekho.PlaySound(Hermes.GetSoundSpecific().m_tabPressSE);
            ShowLine(ChapterCollection.LineType.Sub);
        }
    }

    void OnPrevButton()
    {
        if (m_enableOperation && m_index > 0)
        {
            Ekho.PlaySound(Hermes.GetSoundSpecific().m_buttonPressSE);
            --m_index;
            RefreshDisplay();
        }
    }

    void OnNextButton()
    {
        if (m_enableOperation && m_index < m_sections.Count - 1)
        {
            Ekho.PlaySound(Hermes.GetSoundSpecific().m_buttonPressSE);
            ++m_index;
            RefreshDisplay();
        }
    }

    void OnPlayButton()
    {
        if (m_enableOperation && m_index >= 0)
        {
            Ekho.PlaySound(Hermes.GetSoundSpecific().m_buttonPressSE);

            // Operation stays locked after a play press, so the section cannot be chosen twice.
            // Within this class, only a later Show unlocks it again.
            DisableOperation();
            if (m_onSectionSelectDelegate != null)
                m_onSectionSelectDelegate(m_lineType, m_sections[m_index][0], m_sections[m_index][1]);
        }
    }

    void OnCloseButton()
    {
        if (m_enableOperation)
        {
            Ekho.PlaySound(Hermes.GetSoundSpecific().m_closeButtonPressSE);

            // Locking first blocks further presses during the 0.3-second wait before the close
            // delegate runs.
            DisableOperation();
            Hide();
        }
    }

    void CallOnMapCloseDelegate()
    {
        if (m_onUICloseDelegate != null)
            m_onUICloseDelegate();
    }
}
