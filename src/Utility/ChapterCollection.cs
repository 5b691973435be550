/*
 * Root XML container for story data: main-line and sub-line chapters, each a ChapterData with its
 * sections. Chapters are addressed by a 0-based index, while sections inside a chapter are
 * 1-based. The lookups log an error and return null for a chapter out of range.
 * GetDialogueIDsToProgress walks both lines against a SaveTrunk's progress to list the dialogue
 * IDs already reached.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[XmlRoot("CC")]
public class ChapterCollection
{
    /// <summary>
    /// Chooses which list GetSectionData reads; any value other than Main goes to the sub-line
    /// list.
    /// </summary>
    public enum LineType
    {
        Main,
        Sub,
    }

    [XmlArray("CL")]
    [XmlArrayItem("CD", typeof(ChapterData))]
    public List<ChapterData> m_chapterList = new List<ChapterData>();
    [XmlArray("SCL")]
    [XmlArrayItem("CD", typeof(ChapterData))]
    public List<ChapterData> m_subChapterList = new List<ChapterData>();

    //为了通用性，参数返回从0开始
    public List<string> GetAllMainLineChapterIndex()
    {
        List<string> result = new List<string>();
        for (int i = 0; i < m_chapterList.Count; i++)
        {
            result.Add(i.ToString());
        }
        return result;
    }

    /// <summary>
    /// chapter is 0-based here and section is 1-based, as ChapterData.GetSectionData expects; a bad
    /// section is logged there and comes back as null.
    /// </summary>
    public SectionData GetMainLineSectionData(int chapter, int section)
    {
        if (chapter < 0 || chapter >= m_chapterList.Count)
        {
            Debug.LogError("Chapter not exist: " + chapter);
            return null;
        }
        return m_chapterList[chapter].GetSectionData(section);
    }
    public ChapterData GetMainLineChapterData(int chapter)
    {
        if (chapter < 0 || chapter >= m_chapterList.Count)
        {
            Debug.LogError("Chapter not exist: " + chapter);
            return null;
        }
        return m_chapterList[chapter];
    }

    public SectionData GetSubLineSectionData(int chapter, int section)
    {
        if (chapter < 0 || chapter >= m_subChapterList.Count)
        {
            Debug.LogError("Chapter not exist: " + chapter);
            return null;
        }
        return m_subChapterList[chapter].GetSectionData(section);
    }
    public ChapterData GetSubLineChapterData(int chapter)
    {
        if (chapter < 0 || chapter >= m_subChapterList.Count)
        {
            Debug.LogError("Chapter not exist: " + chapter);
            return null;
        }
        return m_subChapterList[chapter];
    }
    public SectionData GetSectionData(ChapterCollection.LineType lineType, int chapter, int section)
    {
        if (lineType == LineType.Main)
        {
            return GetMainLineSectionData(chapter, section);
        }
        else
        {
            return GetSubLineSectionData(chapter, section);
        }
    }

    public List<string> GetAllSubLineChapterIndex()
    {
        List<string> result = new List<string>();
        for (int i = 0; i < m_subChapterList.Count; i++)
        {
            // Each label is the name of the SaveTrunk.SubLineType value cast from the position, so
            // sub chapter i is labelled with enum value i.
            result.Add(((SaveTrunk.SubLineType)i).ToString());
        }
        return result;
    }

    public List<string> GetDialogueIDsToProgress(SaveTrunk st)
    {
        List<string> result = new List<string>();
        // Chapters before m_chapterProgress give all their IDs. The current chapter gives only the
        // sections before m_sectionProgress, without its chapter plot ID. For example, chapter 1,
        // section 3 yields all of chapter 0 plus sections 1 and 2 of chapter 1.
        for (int i = 0; i <= st.m_chapterProgress; i++)
        {
            // Progress past the last chapter is tolerated; chapters that do not exist are skipped.
            if (i < m_chapterList.Count)
            {
                if (i < st.m_chapterProgress)
                {
                    result.AddRange(m_chapterList[i].GetCompleteDialogueIDs());
                }
                else if (i == st.m_chapterProgress)
                {
                    result.AddRange(m_chapterList[i].GetDialogueIDsToSection(st.m_sectionProgress));
                }
            }
        }
        for (int i = 0; i < m_subChapterList.Count; i++)
        {
            // Sub chapters with no matching entry in the progress array contribute nothing.
            if (i < st.m_subLineProgress.Length)
            {
                result.AddRange(m_subChapterList[i].GetDialogueIDsToSection(st.m_subLineProgress[i]));
            }
        }

        return result;
    }
}
