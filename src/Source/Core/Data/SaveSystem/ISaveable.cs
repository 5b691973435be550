/*
 * Persists game progress to Unity PlayerPrefs. Each saveable record writes its fields under keys
 * formed as its prefix plus a fixed keyword, and the same fields are also tagged for
 * XmlSerializer. SLWiz keeps one cached SaveTrunk with prefix "0_": it can export that trunk as an
 * XML string, or replace it from one and write it back out. SaveCharacter holds one unit's
 * experience, skill levels, arena placement and three equipment slots, and writes to PlayerPrefs
 * whenever a slot or its experience changes. SaveEquipment stores one item ID with its addition
 * ID. SaveRecord keeps a best result, and a new result replaces it only when it scores higher.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// 基本存储类
/// </summary>
public abstract class ISaveable
{
    /// <summary>
    /// Prepended to every key. XmlSerializer ignores this field because it is not public, so a
    /// deserialized object has it empty until SetPrefix is called.
    /// </summary>
    protected string m_savePrefix = string.Empty;
    public abstract void Save();
    /// <summary>
    /// Protected, so outside code cannot reload an existing object; the prefix constructors of the
    /// subclasses call it.
    /// </summary>
    protected abstract void Load();
    public abstract void Delete();
}

/// <summary>
/// 底层封装
/// </summary>
public static class SLWiz
{
    /// <summary>
    /// Shared by GetSave, GetSaveXML and OverrideFromXMLString; null until first use or after
    /// ClearCache.
    /// </summary>
    private static SaveTrunk stCache;

    /// <summary>
    /// Builds the trunk lazily on first call, then returns the same instance until ClearCache or
    /// OverrideFromXMLString replaces it.
    /// </summary>
    public static SaveTrunk GetSave()
    {
        if (stCache != null)
        {
            return stCache;
        }

        stCache = new SaveTrunk("0_");
        return stCache;
    }

    /// <summary>
    /// Creates the trunk if needed, so the export always has content, then serializes its public,
    /// XML-tagged state into a string.
    /// </summary>
    public static string GetSaveXML()
    {
        if (stCache == null)
        {
            stCache = new SaveTrunk("0_");
        }

        XmlSerializer xmlSer = new XmlSerializer(typeof(SaveTrunk));
        System.IO.StringWriter sw = new System.IO.StringWriter();
        xmlSer.Serialize(sw, stCache);
        return sw.ToString();
    }

    public static void OverrideFromXMLString(string xmlStr)
    {
        XmlSerializer xmlSer = new XmlSerializer(typeof(SaveTrunk));
        System.IO.StringReader stringReader = new System.IO.StringReader(xmlStr);
        System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(stringReader);
        // Replaces the cached trunk outright; the instance returned by an earlier GetSave is no
        // longer the cached one.
        stCache = xmlSer.Deserialize(xmlReader) as SaveTrunk;
        // The prefix is not part of the XML, so it must be restored before Save; otherwise keys
        // would lack the "0_" start.
        stCache.SetPrefix("0_");
        stCache.ReadyPersistData();
        // Writes the imported data to PlayerPrefs, so it survives after the cache is cleared.
        stCache.Save();
    }

    /// <summary>
    /// Drops only the in-memory trunk and leaves PlayerPrefs untouched, so the next GetSave builds
    /// a fresh SaveTrunk("0_").
    /// </summary>
    public static void ClearCache()
    {
        if (stCache != null)
        {
            stCache = null;
        }
    }
}

/// <summary>
/// 小人存储
/// </summary>
[XmlTypeAttribute("SC")]
public class SaveCharacter : ISaveable
{
    /// <summary>
    /// Each XmlElement name equals the matching keyword string, so XML element names and
    /// PlayerPrefs key suffixes line up, e.g. prefix "0_" gives key "0_exp".
    /// </summary>
    [XmlElement("unitID")]
    public string m_unitID = string.Empty;
    /// <summary>
    /// Private keyword fields are not serialized, so they always keep these initial values, even
    /// after deserialization.
    /// </summary>
    private string m_kwUnitID = "unitID";

    [XmlElement("exp")]
    public int m_experience = 0;
    private string m_kwExperience = "exp";

    [XmlElement("skillALv")]
    public int m_skillALevel = 1;
    private string m_kwSkillALevel = "skillALv";

    [XmlElement("skillBLv")]
    public int m_skillBLevel = 1;
    private string m_kwSkillBLevel = "skillBLv";

    [XmlElement("arenaFormationPos")]
    public int m_arenaFormationPos = -1;
    private string m_kwArenaFormationPos = "arenaFormationPos";

    [XmlElement("arenaPartyOrder")]
    public int m_arenaPartyOrder = -1;
    private string m_kwarenaPartyOrder = "arenaPartyOrder";

    [XmlElement("isTactics")]
    public int m_tactics = 0;
    private string m_kwTactics = "isTactics";

    [XmlElement("weaponID")]
    public string m_weaponID = string.Empty;
    private string m_kwWeaponID = "weaponID";

    [XmlElement("armorID")]
    public string m_armorID = string.Empty;
    private string m_kwArmorID = "armorID";

    [XmlElement("trinketID")]
    public string m_trinketID = string.Empty;
    private string m_kwTrinketID = "trinketID";

    [XmlElement("weaponAdditionID")]
    public string m_weaponAdditionID = string.Empty;
    private string m_kwWeaponAdditionID = "weaponAdditionID";

    [XmlElement("armorAdditionID")]
    public string m_armorAdditionID = string.Empty;
    private string m_kwArmorAdditionID = "armorAdditionID";

    [XmlElement("trinketAdditionID")]
    public string m_trinketAdditionID = string.Empty;
    private string m_kwTrinketAdditionID = "trinketAdditionID";

    /// <summary>
    /// Used by XmlSerializer; leaves the prefix empty and reads nothing from PlayerPrefs.
    /// </summary>
    public SaveCharacter()
        : base()
    {

    }

    /// <summary>
    /// Initializers run before Load, so any key missing from PlayerPrefs keeps its default, e.g.
    /// skill levels 1 and arena position -1.
    /// </summary>
    public SaveCharacter(string prefix)
    {
        m_savePrefix = prefix;
        Load();
    }

    /// <summary>
    /// Sets values in memory only; nothing reaches PlayerPrefs until Save or one of the Set, Remove
    /// or GainExp methods runs. Equipment fields keep their empty defaults.
    /// </summary>
    public SaveCharacter(string prefix, string unitID, int experience, int skillALevel, int skillBLevel, int arenaFormationPos, int arenaPartyOrder, int tactics)
    {
        m_savePrefix = prefix;
        m_unitID = unitID;
        m_experience = experience;
        m_skillALevel = skillALevel;
        m_skillBLevel = skillBLevel;
        m_arenaFormationPos = arenaFormationPos;
        m_arenaPartyOrder = arenaPartyOrder;
        m_tactics = tactics;
    }

    public SaveCharacter(
        string prefix,
        string unitID, int experience, int skillALevel, int skillBLevel, int arenaFormationPos, int arenaPartyOrder, int tactics,
        string weaponID, string armorID, string trinketID)
    {
        m_savePrefix = prefix;
        m_unitID = unitID;
        m_experience = experience;
        m_skillALevel = skillALevel;
        m_skillBLevel = skillBLevel;
        m_arenaFormationPos = arenaFormationPos;
        m_arenaPartyOrder = arenaPartyOrder;
        m_tactics = tactics;
        m_weaponID = weaponID;
        m_armorID = armorID;
        m_trinketID = trinketID;
    }

    public SaveCharacter(
        string prefix,
        string unitID, int experience, int skillALevel, int skillBLevel, int arenaFormationPos, int arenaPartyOrder, int tactics,
        string weaponID, string weaponAdditionID, string armorID, string armorAdditionID, string trinketID, string trinketAdditionID)
    {
        m_savePrefix = prefix;
        m_unitID = unitID;
        m_experience = experience;
        m_skillALevel = skillALevel;
        m_skillBLevel = skillBLevel;
        m_arenaFormationPos = arenaFormationPos;
        m_arenaPartyOrder = arenaPartyOrder;
        m_tactics = tactics;
        m_weaponID = weaponID;
        m_weaponAdditionID = weaponAdditionID;
        m_armorID = armorID;
        m_armorAdditionID = armorAdditionID;
        m_trinketID = trinketID;
        m_trinketAdditionID = trinketAdditionID;
    }

    /// <summary>
    /// Changes which keys later Save, Load and Delete calls use; existing entries under the old
    /// prefix stay as they are.
    /// </summary>
    public void SetPrefix(string prefix)
    {
        m_savePrefix = prefix;
    }

    /// <summary>
    /// Every setter and remover calls Save, which rewrites all thirteen keys, not only the slot it
    /// changed.
    /// </summary>
    public void SetWeapon(string weaponID, string weaponAdditionID)
    {
        m_weaponID = weaponID;
        m_weaponAdditionID = weaponAdditionID;

        Save();
    }

    public void RemoveWeapon()
    {
        m_weaponID = string.Empty;
        m_weaponAdditionID = string.Empty;

        Save();
    }

    public void SetArmor(string armorID, string armorAdditionID)
    {
        m_armorID = armorID;
        m_armorAdditionID = armorAdditionID;

        Save();
    }

    public void RemoveArmor()
    {
        m_armorID = string.Empty;
        m_armorAdditionID = string.Empty;

        Save();
    }

    public void SetTrinket(string trinketID, string trinketAdditionID)
    {
        m_trinketID = trinketID;
        m_trinketAdditionID = trinketAdditionID;

        Save();
    }

    public void RemoveTrinket()
    {
        m_trinketID = string.Empty;
        m_trinketAdditionID = string.Empty;

        Save();
    }

    /// <summary>
    /// Types not listed here change nothing and write nothing.
    /// </summary>
    public void RemoveEquipment(Equipment.EquipmentType eqType)
    {
        switch (eqType)
        {
            case Equipment.EquipmentType.Armor:
                {
                    RemoveArmor();
                }
                break;
            case Equipment.EquipmentType.Weapon:
                {
                    RemoveWeapon();
                }
                break;
            case Equipment.EquipmentType.Trinket:
                {
                    RemoveTrinket();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A slot counts as equipped when its item ID is non-empty; the addition ID is not checked. Any
    /// other type returns false.
    /// </summary>
    public bool IsEquipping(Equipment.EquipmentType eqType)
    {
        switch (eqType)
        {
            case Equipment.EquipmentType.Armor:
                {
                    if (string.IsNullOrEmpty(m_armorID) == false)
                        return true;

                    return false;
                }
                break;
            case Equipment.EquipmentType.Weapon:
                {
                    if (string.IsNullOrEmpty(m_weaponID) == false)
                        return true;

                    return false;
                }
                break;
            case Equipment.EquipmentType.Trinket:
                {
                    if (string.IsNullOrEmpty(m_trinketID) == false)
                        return true;

                    return false;
                }
                break;
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// The cast follows m_eqType, so an object whose type field disagrees with its class throws
    /// InvalidCastException. A missing addition is stored as an empty string.
    /// </summary>
    public void SetEquipment(Equipment eq)
    {
        switch (eq.m_eqType)
        {
            case Equipment.EquipmentType.Armor:
                {
                    Armor armor = (Armor)eq;
                    if (armor.m_armorAdditionData != null)
                    {
                        SetArmor(armor.m_armorData.m_ID, armor.m_armorAdditionData.m_ID);
                    }
                    else
                    {
                        SetArmor(armor.m_armorData.m_ID, string.Empty);
                    }
                }
                break;
            case Equipment.EquipmentType.Weapon:
                {
                    Weapon weapon = (Weapon)eq;
                    if (weapon.m_weaponAdditionData != null)
                    {
                        SetWeapon(weapon.m_weaponData.m_ID, weapon.m_weaponAdditionData.m_ID);
                    }
                    else
                    {
                        SetWeapon(weapon.m_weaponData.m_ID, string.Empty);
                    }
                }
                break;
            case Equipment.EquipmentType.Trinket:
                {
                    Trinket trinket = (Trinket)eq;
                    if (trinket.m_trinketAdditionData != null)
                    {
                        SetTrinket(trinket.m_trinketData.m_ID, trinket.m_trinketAdditionData.m_ID);
                    }
                    else
                    {
                        SetTrinket(trinket.m_trinketData.m_ID, string.Empty);
                    }
                }
                break;
            default:
                break;
        }
    }

    public string WeaponID()
    {
        return m_weaponID;
    }

    public string WeaponAdditionID()
    {
        return m_weaponAdditionID;
    }

    public string ArmorID()
    {
        return m_armorID;
    }

    public string ArmorAdditionID()
    {
        return m_armorAdditionID;
    }

    public string TrinketID()
    {
        return m_trinketID;
    }

    public string TrinketAdditionID()
    {
        return m_trinketAdditionID;
    }

    /// <summary>
    /// Returns an empty string both for an empty slot and for an unlisted type.
    /// </summary>
    public string EquipmentID(Equipment.EquipmentType eqType)
    {
        switch (eqType)
        {
            case Equipment.EquipmentType.Armor:
                {
                    return ArmorID();
                }
            case Equipment.EquipmentType.Weapon:
                {
                    return WeaponID();
                }
            case Equipment.EquipmentType.Trinket:
                {
                    return TrinketID();
                }
            default:
                break;
        }
        return string.Empty;
    }

    public string EquipmentAdditionID(Equipment.EquipmentType eqType)
    {
        switch (eqType)
        {
            case Equipment.EquipmentType.Armor:
                {
                    return ArmorAdditionID();
                }
            case Equipment.EquipmentType.Weapon:
                {
                    return WeaponAdditionID();
                }
            case Equipment.EquipmentType.Trinket:
                {
                    return TrinketAdditionID();
                }
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Writes every field under prefix plus keyword. Writes go through PlayerPrefs, which stores
    /// them on disk when PlayerPrefs.Save runs or the application quits.
    /// </summary>
    public override void Save()
    {
        PlayerPrefs.SetString(m_savePrefix + m_kwUnitID, m_unitID);
        PlayerPrefs.SetInt(m_savePrefix + m_kwExperience, m_experience);
        PlayerPrefs.SetInt(m_savePrefix + m_kwSkillALevel, m_skillALevel);
        PlayerPrefs.SetInt(m_savePrefix + m_kwSkillBLevel, m_skillBLevel);
        PlayerPrefs.SetInt(m_savePrefix + m_kwArenaFormationPos, m_arenaFormationPos);
        PlayerPrefs.SetInt(m_savePrefix + m_kwarenaPartyOrder, m_arenaPartyOrder);
        PlayerPrefs.SetInt(m_savePrefix + m_kwTactics, m_tactics);
        PlayerPrefs.SetString(m_savePrefix + m_kwWeaponID, m_weaponID);
        PlayerPrefs.SetString(m_savePrefix + m_kwArmorID, m_armorID);
        PlayerPrefs.SetString(m_savePrefix + m_kwTrinketID, m_trinketID);
        PlayerPrefs.SetString(m_savePrefix + m_kwWeaponAdditionID, m_weaponAdditionID);
        PlayerPrefs.SetString(m_savePrefix + m_kwArmorAdditionID, m_armorAdditionID);
        PlayerPrefs.SetString(m_savePrefix + m_kwTrinketAdditionID, m_trinketAdditionID);

    }

    protected override void Load()
    {
        // Each read passes the field's current value as the default, so absent keys leave that
        // field unchanged.
        m_unitID = PlayerPrefs.GetString(m_savePrefix + m_kwUnitID, m_unitID);
        m_experience = PlayerPrefs.GetInt(m_savePrefix + m_kwExperience, m_experience);
        m_skillALevel = PlayerPrefs.GetInt(m_savePrefix + m_kwSkillALevel, m_skillALevel);
        m_skillBLevel = PlayerPrefs.GetInt(m_savePrefix + m_kwSkillBLevel, m_skillBLevel);
        m_arenaFormationPos = PlayerPrefs.GetInt(m_savePrefix + m_kwArenaFormationPos, m_arenaFormationPos);
        m_arenaPartyOrder = PlayerPrefs.GetInt(m_savePrefix + m_kwarenaPartyOrder, m_arenaPartyOrder);
        m_tactics = PlayerPrefs.GetInt(m_savePrefix + m_kwTactics, m_tactics);
        m_weaponID = PlayerPrefs.GetString(m_savePrefix + m_kwWeaponID, m_weaponID);
        m_armorID = PlayerPrefs.GetString(m_savePrefix + m_kwArmorID, m_armorID);
        m_trinketID = PlayerPrefs.GetString(m_savePrefix + m_kwTrinketID, m_trinketID);
        m_weaponAdditionID = PlayerPrefs.GetString(m_savePrefix + m_kwWeaponAdditionID, m_weaponAdditionID);
        m_armorAdditionID = PlayerPrefs.GetString(m_savePrefix + m_kwArmorAdditionID, m_armorAdditionID);
        m_trinketAdditionID = PlayerPrefs.GetString(m_savePrefix + m_kwTrinketAdditionID, m_trinketAdditionID);
    }

    /// <summary>
    /// Removes all thirteen keys under the current prefix but keeps the in-memory values.
    /// </summary>
    public override void Delete()
    {
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwUnitID);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwExperience);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwSkillALevel);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwSkillBLevel);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwArenaFormationPos);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwarenaPartyOrder);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwTactics);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwWeaponID);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwArmorID);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwTrinketID);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwWeaponAdditionID);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwArmorAdditionID);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwTrinketAdditionID);
    }

    /// <summary>
    /// Adds one to the result of GameDef.CurrentLevelByExp; TotalSkillLevel below subtracts it
    /// again before calling into GameDef.
    /// </summary>
    public int Level()
    {
        return GameDef.CurrentLevelByExp(m_experience) + 1;
    }

    public int TotalSkillLevel()
    {
        return GameDef.TotalSkillLevel(Level() - 1);
    }

    /// <summary>
    /// Skill points not yet placed in either skill: if TotalSkillLevel is 5 and both skills are at
    /// level 1, the result is 3. It can be negative if the two levels exceed the total.
    /// </summary>
    public int UnspentSkillLevel()
    {
        return TotalSkillLevel() - (m_skillALevel + m_skillBLevel);
    }

    /// <summary>
    /// Looks up the unit's data by m_unitID to compare equipment types.
    /// </summary>
    public bool IsLegalToEquip(Equipment eq)
    {
        UnitData ud = Hermes.GetUnitData(m_unitID);
        switch (eq.m_eqType)
        {
            case Equipment.EquipmentType.Armor:
                {
                    Armor armor = (Armor)eq;
                    if (armor.m_armorData.m_armorType == ud.m_armorType)
                    {
                        // The type must match, and Souvenir quality bypasses only the level limit,
                        // not the type check.
                        if (Level() >= armor.LevelLimit() || armor.Quality() == Equipment.EquipmentQuality.Souvenir)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                break;
            case Equipment.EquipmentType.Weapon:
                {
                    Weapon weapon = (Weapon)eq;
                    if (weapon.m_weaponData.m_weaponType == ud.m_weaponType)
                    {
                        if (Level() >= weapon.LevelLimit() || weapon.Quality() == Equipment.EquipmentQuality.Souvenir)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                break;
            case Equipment.EquipmentType.Trinket:
                {
                    Trinket trinket = (Trinket)eq;
                    // Trinkets have no type check; only the level limit or Souvenir quality
                    // decides.
                    if (Level() >= trinket.LevelLimit() || trinket.Quality() == Equipment.EquipmentQuality.Souvenir)
                    {
                        return true;
                    }
                    return false;
                }
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Zero and negative amounts are ignored and nothing is saved. Otherwise experience is clamped
    /// to GameDef.MaxExp: with 950 experience, a gain of 100 and a maximum of 1000, the result is
    /// 1000.
    /// </summary>
    public void GainExp(int exp)
    {
        if (exp > 0)
        {
            if (m_experience + exp <= GameDef.MaxExp())
            {
                m_experience += exp;
                Save();
            }
            else
            {
                // 满经验
                m_experience = (int)GameDef.MaxExp();
                Save();
            }
        }
    }
}

/// <summary>
/// 装备存储
/// </summary>
[XmlTypeAttribute("SE")]
public class SaveEquipment : ISaveable
{
    /// <summary>
    /// Same scheme as SaveCharacter: the XML element names match the key suffixes "eqID" and
    /// "adID".
    /// </summary>
    [XmlElement("eqID")]
    public string m_equipmentID = string.Empty;
    private string m_kwEquipmentID = "eqID";

    [XmlElement("adID")]
    public string m_additionID = string.Empty;
    private string m_kwAdditionID = "adID";

    public SaveEquipment()
        : base()
    {

    }

    /// <summary>
    /// Reads both keys, and missing ones stay empty.
    /// </summary>
    public SaveEquipment(string prefix)
    {
        m_savePrefix = prefix;
        Load();
    }

    /// <summary>
    /// Keeps values in memory only until Save is called.
    /// </summary>
    public SaveEquipment(string prefix, string equipmentID, string additionID)
    {
        m_savePrefix = prefix;
        m_equipmentID = equipmentID;
        m_additionID = additionID;
    }

    public void SetPrefix(string prefix)
    {
        m_savePrefix = prefix;
    }

    public override void Save()
    {
        PlayerPrefs.SetString(m_savePrefix + m_kwEquipmentID, m_equipmentID);
        PlayerPrefs.SetString(m_savePrefix + m_kwAdditionID, m_additionID);
    }

    protected override void Load()
    {
        m_equipmentID = PlayerPrefs.GetString(m_savePrefix + m_kwEquipmentID, m_equipmentID);
        m_additionID = PlayerPrefs.GetString(m_savePrefix + m_kwAdditionID, m_additionID);
    }

    public override void Delete()
    {
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwEquipmentID);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwAdditionID);
    }
}

/// <summary>
/// 记录存储
/// </summary>
public class SaveRecord : ISaveable
{
    /// <summary>
    /// No XmlElement tags here, so XmlSerializer would use the field names as element names.
    /// </summary>
    public int m_recordTime = 0;
    private string m_kwRecordTime = "recordTime";

    public int m_recordManualUnitCount = 0;
    private string m_kwRecordManualUnitCount = "recordManualUnitCount";

    public SaveRecord()
        : base()
    {

    }

    public SaveRecord(string prefix)
    {
        m_savePrefix = prefix;
        Load();
    }

    /// <summary>
    /// Scores both results with the same standardTime. Because the comparison is strict, a tie
    /// keeps the stored record, and nothing is written unless the new result wins; the return value
    /// reports whether it did.
    /// </summary>
    public bool ApplyRecord(int recordTime, int manualUnitCount, int standardTime)
    {
        int newScore = RecordHelper.CalculateScore(recordTime, manualUnitCount, standardTime);
        int oldScore = RecordHelper.CalculateScore(m_recordTime, m_recordManualUnitCount, standardTime);
        if (newScore > oldScore)
        {
            m_recordTime = recordTime;
            m_recordManualUnitCount = manualUnitCount;
            Save();
            return true;
        }
        return false;
    }

    public override void Save()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwRecordTime, m_recordTime);
        PlayerPrefs.SetInt(m_savePrefix + m_kwRecordManualUnitCount, m_recordManualUnitCount);
    }

    protected override void Load()
    {
        // Unlike the other classes, missing keys reset these fields to 0 rather than keeping their
        // current values.
        m_recordTime = PlayerPrefs.GetInt(m_savePrefix + m_kwRecordTime, 0);
        m_recordManualUnitCount = PlayerPrefs.GetInt(m_savePrefix + m_kwRecordManualUnitCount, 0);
    }

    /// <summary>
    /// Only the two keys are removed; the in-memory record stays until the object is discarded.
    /// </summary>
    public override void Delete()
    {
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwRecordTime);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwRecordManualUnitCount);
    }
}
