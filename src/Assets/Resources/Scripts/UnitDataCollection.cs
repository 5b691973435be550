using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;


[XmlRoot("UDC")]
public class UnitDataCollection
{   
    [XmlArray("UDL")]
    [XmlArrayItem("UD", typeof(UnitData))]
    public List<UnitData> m_unitDataList = new List<UnitData>();

    public List<string> GetAllUnitDataID()
    {
        List<string> retIDList = new List<string>();
        foreach (UnitData ud in m_unitDataList)
        {
            retIDList.Add(ud.m_ID);
        }
        return retIDList;
    }

    public List<string> GetAllUnitDataIDWithLocalizationName(GameDef.Language lang)
    {
        List<string> retIDList = new List<string>();
        foreach (UnitData ud in m_unitDataList)
        {
            retIDList.Add(ud.m_ID + "(" + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, lang, ud.m_ID + "_name") + ")");
        }
        return retIDList;
    }

    public bool GetUnitData(string unitDataID, ref UnitData selectingUnitData)
    {
        foreach (UnitData ud in m_unitDataList)
        {
            if (ud.m_ID == unitDataID)
            {
                selectingUnitData = ud;
                return true;
            }
        }

        return false;
    }

    public bool AddUnit(string ID)
    {
        bool alreadyHave = false;
        foreach (UnitData ud in m_unitDataList)
        {
            if (ud.m_ID == ID)
            {
                alreadyHave = true;
                break;
            }
        }
        if (alreadyHave)
        {
            return false;
        }
        else
        {
            UnitData newUnit = new UnitData();
            newUnit.m_ID = ID;
            newUnit.Initialize();
            m_unitDataList.Add(newUnit);
            return true;
        }
    }

    public bool DeleteUnit(string ID)
    {
        foreach (UnitData ud in m_unitDataList)
        {
            if (ud.m_ID == ID)
            {
                m_unitDataList.Remove(ud);
                return true;
            }
        }

        return false;
    }
}

[System.Serializable]
[XmlType("ud")]
public class UnitData
{
    #region UnitDataDefine

    [XmlAttribute("uID", DataType = "string")]
    public string m_ID;

    [XmlElement("EP")]
    public bool m_isEffectProjectile;
    
    [XmlElement("AA")]
    public UnitDefine.AttackAct m_attackAct;

    [XmlElement("RO")]
    public UnitDefine.Role m_role;

    [XmlElement("AIT")]
    public UnitDefaultAIBuilder.UnitAIType m_defaultAIType;

    [XmlElement("AT")]
    public Armor.ArmorType m_armorType;

    [XmlElement("IC")]
    public bool m_resistToCC;

    [XmlElement("II")]
    public bool m_immueToInterrupt;

    [XmlElement("SAC")]
    public bool m_shadowedAfterLevelClear;

    [XmlElement("PC")]
    public bool m_isPlayerCharacter;

    [XmlElement("AD")]
    public bool m_assignCoinDrop;
    [XmlElement("AV")]
    public int m_assignCoinDropValue;

    [XmlElement("DD")]
    public bool m_definitelyDrop;

    [XmlElement("HU")]
    public bool m_higherUniqueDropRate;

    [XmlElement("LLQ")]
    public Equipment.EquipmentQuality m_limitLowestEqQuality;
    #endregion

    [XmlElement("CID")]
    public string m_characterID = "001";

    [XmlElement("UH")]
    public float m_unitHeight = 20.0f;

    [XmlElement("PH")]
    public float m_projectileHitHeightFix = -9.0f;

    [XmlArray("PL"), XmlArrayItem("V", typeof(Vector3))]
    public Vector3[] m_projectileLaunchPositionFix = new Vector3[2] { new Vector3(30.0f * 0.5f, -9.0f, -0.01f), new Vector3(-30.0f * 0.5f, -9.0f, -0.01f) };

    [XmlArray("HP"), XmlArrayItem("N", typeof(string))]
    public string[] m_hitPartical = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

    [XmlArray("HS"), XmlArrayItem("S", typeof(string))]
    public string[] m_hitSound = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};

    [XmlElement("PN")]
    public string m_projectileName = string.Empty;

    // Weapon
    [XmlElement("WT")]
    public Weapon.WeaponType m_weaponType = Weapon.WeaponType.Bracer;

    // Skill
    [XmlElement("SK1")]
    public string m_skill1 = string.Empty;
    
    [XmlElement("SK2")]
    public string m_skill2 = string.Empty;
    
    [XmlElement("SK3")]
    public string m_skill3 = string.Empty;

    [XmlElement("SK4")]
    public string m_skill4 = string.Empty;

    #region UnitLevels
    [XmlElement("BH")]
    public float m_baseHP = 100.0f;
    [XmlElement("HG")]
    public float m_HPGrowing = 20.0f;
    [XmlElement("BM")]
    public float m_baseMP = 100.0f;
    [XmlElement("MG")]
    public float m_MPGrowing = 10.0f;
    [XmlElement("BD")]
    public float m_baseDPS = 1.0f;
    [XmlElement("DG")]
    public float m_DPSGrowing = 1.5f;
    [XmlElement("BDE")]
    public float m_baseDEF = 1.0f;
    [XmlElement("DEG")]
    public float m_DEFGrowing = 1.0f;
    [XmlElement("BASPD")]
    public float m_baseASPD = 1.7f;
    [XmlElement("BRNG")]
    public float m_baseRng = 50.0f;
    [XmlElement("BMOV")]
    public float m_baseMovSpd = 50.0f;
    #endregion UnitLevels
    #region SkillAppear
    [XmlElement("S1ALV")]
    public int m_skill1AppearLv = 100;

    [XmlElement("S2ALV")]
    public int m_skill2AppearLv = 100;

    [XmlElement("S3ALV")]
    public int m_skill3AppearLv = 100;

    [XmlElement("S4ALV")]
    public int m_skill4AppearLv = 100;
    #endregion SkillAppear

    // FX
    [XmlElement("DE")]
    public string m_deathParticleEffect = string.Empty;
    [XmlElement("DS")]
    public string m_deathSoundEffect = "SE_Enemy_Dead";

    // Level Params
    [XmlArray("ULDL"), XmlArrayItem("U", typeof(UnitLevelData))]
    public List<UnitLevelData> m_unitLevelDataList = new List<UnitLevelData>();

    
    

    public void Initialize()
    {
        for(int i = 0; i < GameDef.MaxLevel; ++i)
        {
            UnitLevelData levelData = new UnitLevelData();
            levelData.m_level = i + 1;
            m_unitLevelDataList.Add(levelData);
        }
    }
}

[System.Serializable]
[XmlType("U")]
public class UnitLevelData
{
    [XmlAttribute("l", DataType = "int")]
    public int m_level;

    [XmlElement("H")]
    public int m_maxHP = 50;
    [XmlElement("M")]
    public int m_maxMP = 20;
    [XmlElement("S")]
    public int m_maxSP = 100;
    [XmlElement("A")]
    public int m_atk = 2;
    [XmlElement("D")]
    public int m_def = 1;
    [XmlElement("R")]
    public float m_rng = 60.0f;
    [XmlElement("AS")]
    public float m_aSpd = 1.0f;
    [XmlElement("MOV")]
    public float m_movSpd = 50.0f;

    [XmlElement("AD")]
    public bool m_assignCoinDrop;

    [XmlElement("AV")]
    public int m_assignCoinDropValue;

    [XmlElement("DD")]
    public bool m_definitelyDrop;

    [XmlElement("SP1L")]
    public int m_specifySkill1Level;

    [XmlElement("SP2L")]
    public int m_specifySkill2Level;

    [XmlElement("SP3L")]
    public int m_specifySkill3Level;

    [XmlElement("SP4L")]
    public int m_specifySkill4Level;

    [XmlElement("LLQ")]
    public Equipment.EquipmentQuality m_limitLowestEqQuality;

}
