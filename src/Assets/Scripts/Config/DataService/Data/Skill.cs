/*
 * Holds skill definitions for XML storage under short element names: each SkillData has a string
 * ID, a usage value and one SkillLevelData entry per level. SkillDataCollection keeps the list of
 * skills and finds them by a linear scan over their IDs, rejecting a duplicate ID on add and
 * seeding each new skill with seven default levels. Lookup, deletion and label building all match
 * or read m_ID.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 技能
/// </summary>
[XmlType("S")]
public class SkillData
{
	[XmlAttribute("sID", DataType = "string")]
	public string m_ID;

	[XmlElement("SU")]
    public SkillDefine.SkillUse m_skillUse;

    /// <summary>
    /// Serialized as an SLDL element with one S element per level.
    /// </summary>
    [XmlArray("SLDL"), XmlArrayItem("S", typeof(SkillLevelData))]
    public List<SkillLevelData> m_skillLevelDataList = new List<SkillLevelData>();

    public SkillData()
    {
    }
    
    /// <summary>
    /// 创建新技能时初始化相关参数
    /// </summary>
    public void Initialize()
    {
        // Appends without clearing the list; AddSkill calls this on a fresh instance, which yields
        // exactly seven entries with levels 1 to 7 and the SkillLevelData defaults.
        for (int i = 0; i < 7; ++ i)
        {
            SkillLevelData data = new SkillLevelData();
            data.m_level = i + 1;

            m_skillLevelDataList.Add(data);
        }
    }
}

/// <summary>
/// 技能列表
/// </summary>
[XmlRoot("SKC")]
public class SkillDataCollection
{
	[XmlArray("SKL"), XmlArrayItem("S", typeof(SkillData))]
    public List<SkillData> m_skillDataList = new List<SkillData>();
    
	public SkillDataCollection()
	{
	}

    public List<string> GetAllSkillDataID()
    {
        List<string> skillIDs = new List<string>();

        foreach (SkillData skillData in m_skillDataList)
        {
            skillIDs.Add(skillData.m_ID);
        }

        return skillIDs;
    }

    public List<string> GetAllSkillDataIDWithLocalizationName(GameDef.Language lang)
    {
        List<string> skillIDs = new List<string>();
        
		foreach (SkillData skillData in m_skillDataList)
        {
			// The label is the ID followed by the localized name in parentheses; for ID fire the
			// lookup key is fire_name, and the label reads fire( followed by the returned text and
			// ).
			skillIDs.Add(skillData.m_ID + "(" + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, lang, skillData.m_ID + "_name") + ")");
        }
		
		return skillIDs;
    }

    /// <summary>
    /// Returns the first skill whose ID matches through the ref argument; on a miss it returns
    /// false and leaves the argument as it was.
    /// </summary>
    public bool GetSkillData(string skillDataID, ref SkillData selectingSkillData)
    {
        foreach (SkillData skillData in m_skillDataList)
        {
            if (skillData.m_ID == skillDataID)
            {
                selectingSkillData = skillData;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An ID that is already present makes this return false and leaves the list unchanged.
    /// </summary>
    public bool AddSkill(string ID)
    {
        bool alreadyHave = false;
        foreach (SkillData skillData in m_skillDataList)
        {
            if (skillData.m_ID == ID)
            {
                alreadyHave = true;
                break;
            }
        }
        if (alreadyHave)
            return false;

        SkillData newSkill = new SkillData();
		newSkill.m_ID = ID;
        newSkill.Initialize();

        m_skillDataList.Add(newSkill);
        return true;
    }

    public bool DeleteSkill(string ID)
    {
        foreach (SkillData skillData in m_skillDataList)
        {
            if (skillData.m_ID == ID)
            {
                // Returning right after Remove matters, because continuing the foreach over the
                // modified list would throw InvalidOperationException; only the first match is
                // removed.
                m_skillDataList.Remove(skillData);
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// 技能等级信息
/// </summary>
public class SkillLevelData
{
    public SkillLevelData()
    { 
    }
    
    /// <summary>
    /// Level number, starting at 1 as set by Initialize.
    /// </summary>
    [XmlElement("L")]
    public int m_level;
    
    /// <summary>
    /// 手指按住时间
    /// </summary>
	[XmlElement("HT")]
    public float m_holdingTime = 0;

    /// <summary>
    /// 冷却时间
    /// </summary>
	[XmlElement("CD")]
    public float m_coolDownTime = 3f;

    /// <summary>
    /// MP消耗量
    /// </summary>
    [XmlElement("MR")]
    public int m_mpRequire = 10;

    /// <summary>
    /// SP消耗量
    /// </summary>
	[XmlElement("SR")]
    public int m_spRequire = 20;
}
