/*
 * One chapter of story data: an optional chapter plot ID and its sections, read from XML. Section
 * numbers taken as input and returned as labels are 1-based and are shifted by one to index
 * m_sectionList. The count and dialogue helpers sum or collect over the sections in list order.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[XmlType("CD")]
public class ChapterData
{
    //显然本身从1开始
    [XmlArray("SL")]
    [XmlArrayItem("SD", typeof(SectionData))]
    public List<SectionData> m_sectionList = new List<SectionData>();
    [XmlElement("CPID")]
    public string m_chapterPlotID = string.Empty;

    public List<string> GetAllSectionIndex()
    {
        List<string> result = new List<string>();
        for (int i = 0; i < m_sectionList.Count; i++)
        {
            result.Add((i + 1).ToString());
        }
        return result;
    }

    public SectionData GetSectionData(int section)
    {
        // A section of 0 or less, or past the last one, is logged and returns null. With 3
        // sections, 3 maps to index 2 and 4 fails.
        if (section - 1 < 0 || section - 1 >= m_sectionList.Count)
        {
            Debug.LogError("Section not exist: " + section);
            return null;
        }
        return m_sectionList[section - 1];
    }

    public int StoryMobCount()
    {
        int count = 0;
        foreach (var section in m_sectionList)
        {
            count += section.StoryMobCount();
        }
        return count;
    }
    public int InstanceMobCount()
    {
        int count = 0;
        foreach (var section in m_sectionList)
        {
            count += section.InstanceMobCount();
        }
        return count;
    }

    public List<string> GetCompleteDialogueIDs()
    {
        List<string> result = new List<string>();
        if (!string.IsNullOrEmpty(m_chapterPlotID))
        {
            result.Add(m_chapterPlotID);
        }
        for (int i = 0; i < m_sectionList.Count; i++)
        {
            result.AddRange(m_sectionList[i].GetCompleteDialogueIDs());
        }
        return result;
    }
    public List<string> GetDialogueIDsToSection(int sectionProgress)
    {
        List<string> result = new List<string>();
        // Collects the complete IDs of sections 1 to sectionProgress-1 only, and leaves out the
        // chapter plot ID. A sectionProgress of 1 or less gives an empty list, and values past the
        // end stop at the last section.
        for (int i = 0; i < sectionProgress -1; i++)
        {
            if (i < m_sectionList.Count)
            {
                result.AddRange(m_sectionList[i].GetCompleteDialogueIDs());
            }
        }
        return result;
    }
}
