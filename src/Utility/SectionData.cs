/*
 * Describes one section of a chapter as read from XML. It covers scene flags such as night and
 * possible weather effects, plot and music IDs and the stage. It also holds two sets of
 * join-character settings with levels and gear, default NPC and earth stone slots, and two wave
 * lists. m_waveList feeds the story helpers and m_advanceModeWaveList feeds the helpers named
 * Instance or Advance. Dialogue IDs come only from the section's own plot IDs and its story waves.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlType("SD")]
public class SectionData
{
    public enum Mode
    {
        Story,
        Advance,
    }

    [XmlElement("FN")]
    public bool m_forceNightTime;
    /// <summary>
    /// Sakura, bamboo and leaf default to false, while snow, rain and fog further down default to
    /// true. A section whose XML omits one of these elements keeps that default.
    /// </summary>
    [XmlElement("PSA")]
    public bool m_possibleSakura = false;
    [XmlElement("PB")]
    public bool m_possibleBamboo = false;
    [XmlElement("PL")]
    public bool m_possibleLeaf = false;
    /// <summary>
    /// The fields without a suffix and those ending in 1 form two parallel join-character sets, but
    /// only the first set has a party order field.
    /// </summary>
    [XmlElement("JCEXP")]
    public int m_joinCharacterExp;
    [XmlElement("JCEXP1")]
    public int m_joinCharacter1Exp;
    [XmlElement("SPID")]
    public string m_sectionPlotID = string.Empty;
    [XmlElement("SEPID")]
    public string m_sectionEndPlotID = string.Empty;
    [XmlElement("BGM")]
    public string m_sectionBGM = string.Empty;
    [XmlElement("STGID")]
    public string m_stageID = string.Empty;
    [XmlElement("PS")]
    public bool m_possibleSnow = true;
    [XmlElement("PR")]
    public bool m_possibleRain = true;
    [XmlElement("PF")]
    public bool m_possibleFog = true;
    /// <summary>
    /// -1 is also the default for the position, party order and section level fields when the XML
    /// leaves them out.
    /// </summary>
    [XmlElement("CITU")]
    public int m_tutorialWhenCampInitial = -1;
    [XmlElement("JCID")]
    public string m_joinCharacterID = string.Empty;
    [XmlElement("JCPOS")]
    public int m_joinCharacterPos = -1;
    [XmlElement("JCPO")]
    public int m_joinPartyOrder = -1;
    [XmlElement("JCTA")]
    public bool m_joinCharacterTactics = true;
    [XmlElement("JCTL")]
    public int m_joinCharacterTechniqueLevel = 1;
    [XmlElement("JCSL")]
    public int m_joinCharacterSpellLevel = 1;
    [XmlElement("JCWP")]
    public string m_joinCharacterWeapon = string.Empty;
    [XmlElement("JCAR")]
    public string m_joinCharacterArmor = string.Empty;
    [XmlElement("JCTK")]
    public string m_joinCharacterTrinket = string.Empty;
    [XmlElement("JCID1")]
    public string m_joinCharacter1ID = string.Empty;
    [XmlElement("JCPOS1")]
    public int m_joinCharacter1Pos = -1;
    [XmlElement("JCTA1")]
    public bool m_joinCharacter1Tactics = true;
    [XmlElement("JCTL1")]
    public int m_joinCharacter1TechniqueLevel = 1;
    [XmlElement("JCSL1")]
    public int m_joinCharacter1SpellLevel = 1;
    [XmlElement("JCWP1")]
    public string m_joinCharacter1Weapon = string.Empty;
    [XmlElement("JCAR1")]
    public string m_joinCharacter1Armor = string.Empty;
    [XmlElement("JCTK1")]
    public string m_joinCharacter1Trinket = string.Empty;
    [XmlElement("SLV")]
    public int m_sectionLevel = -1;
    [XmlElement("CE")]
    public float m_campExtant = 45;
    /// <summary>
    /// There are ten default NPC slots, one of them empty, and m_npcFacing below also has ten
    /// defaults. XmlSerializer replaces the whole array when NL is present, so a shorter list
    /// yields a shorter array, while a section without NL keeps these defaults.
    /// </summary>
    [XmlArray("NL")]
    [XmlArrayItem("ND", typeof(string))]
    public string[] m_npcs = {
                             "002",
                             "004",
                             "006",
                             "007",
                             "Board_Empty",
                             "UFO02",
                             "Trader",
                             string.Empty,
                             "Storage",
                             "BuddyCollection"};
    [XmlArray("NF")]
    [XmlArrayItem("F", typeof(UnitDefine.UnitFacing))]
    public UnitDefine.UnitFacing[] m_npcFacing = {
                                                 UnitDefine.UnitFacing.Right,
                                                 UnitDefine.UnitFacing.Right,
                                                 UnitDefine.UnitFacing.Left,
                                                 UnitDefine.UnitFacing.Left,
                                                 UnitDefine.UnitFacing.Left,
                                                 UnitDefine.UnitFacing.Right,
                                                 UnitDefine.UnitFacing.Left,
                                                 UnitDefine.UnitFacing.Left,
                                                 UnitDefine.UnitFacing.Left,
                                                 UnitDefine.UnitFacing.Left
                                                };
    /// <summary>
    /// Six empty slots by default; like the NPC array, an EL element replaces it as a whole.
    /// </summary>
    [XmlArray("EL")]
    [XmlArrayItem("ED", typeof(string))]
    public string[] m_earthStones = {
                                string.Empty,
                                string.Empty,
                                string.Empty,
                                string.Empty,
                                string.Empty,
                                string.Empty,
                            };
    /// <summary>
    /// Both wave lists use WD items but sit under different array names, WL and IWL.
    /// </summary>
    [XmlArray("WL")]
    [XmlArrayItem("WD", typeof(SectionWaveData))]
    public List<SectionWaveData> m_waveList = new List<SectionWaveData>();
    [XmlArray("IWL")]
    [XmlArrayItem("WD", typeof(SectionWaveData))]
    public List<SectionWaveData> m_advanceModeWaveList = new List<SectionWaveData>();

    /// <summary>
    /// Labels are 1-based, so three waves give "1", "2", "3"; GetAllInstanceWaveIndex does the same
    /// for the advance list.
    /// </summary>
    public List<string> GetAllStoryWaveIndex()
    {
        List<string> result = new List<string>();
        for (int i = 0; i < m_waveList.Count; i++)
        {
            result.Add((i + 1).ToString());
        }
        return result;
    }

    public List<string> GetAllInstanceWaveIndex()
    {
        List<string> result = new List<string>();
        for (int i = 0; i < m_advanceModeWaveList.Count; i++)
        {
            result.Add((i + 1).ToString());
        }
        return result;
    }

    public int StoryMobCount()
    {
        int count = 0;
        foreach (SectionWaveData swd in m_waveList)
        {
            count += swd.MobCount();
        }
        return count;
    }

    public int InstanceMobCount()
    {
        int count = 0;
        foreach (SectionWaveData swd in m_advanceModeWaveList)
        {
            count += swd.MobCount();
        }
        return count;
    }

    /// <summary>
    /// The order is the section plot ID, then each story wave's plot ID in list order, then the end
    /// plot ID. Null or empty IDs are skipped, and advance-mode waves add nothing.
    /// </summary>
    public List<string> GetCompleteDialogueIDs()
    {
        List<string> result = new List<string>();
        if (!string.IsNullOrEmpty(m_sectionPlotID))
        {
            result.Add(m_sectionPlotID);
        }
        for (int i = 0; i < m_waveList.Count; i++)
        {
            if (!string.IsNullOrEmpty(m_waveList[i].m_wavePlotID))
            {
                result.Add(m_waveList[i].m_wavePlotID);
            }
        }
        if (!string.IsNullOrEmpty(m_sectionEndPlotID))
        {
            result.Add(m_sectionEndPlotID);
        }
        return result;
    }

    /// <summary>
    /// Sums each advance wave's own standard clear time; story waves are not counted, and an empty
    /// list gives 0.
    /// </summary>
    public int AdvanceStandardClearTime()
    {
        int result = 0;
        foreach (var wave in m_advanceModeWaveList)
        {
            result += wave.StandardClearTime();
        }
        return result;
    }
}
