/*
 * Holds a player's whole game state (story and sub-line progress, per-section records, roster,
 * formation, combat items, equipment storage, cash, achievements and settings) and persists each
 * group to Unity PlayerPrefs under keys made of the instance prefix m_savePrefix plus a keyword.
 * The prefix constructor builds the record grid, then Load reads every group back or, when the
 * main progress key is absent, RestoreDefault writes a fresh game. Each SaveX method writes one
 * group and flushes, and Save calls them all in turn. Roster and storage entries use indexed keys
 * that must stay contiguous from 0.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XML shape of the save: XmlType and the per-field element and array names set the tag names
/// XmlSerializer uses. Members marked XmlIgnore and the private keyword strings are not written to
/// the XML, because XmlSerializer handles only public, non-ignored fields. Their state travels
/// through PlayerPrefs alone.
/// </summary>
[XmlType("ST")]
public class SaveTrunk : ISaveable
{
    /// <summary>
    /// Keyword fragments like this one are appended to m_savePrefix to form PlayerPrefs keys. A
    /// roster entry at list index 3 is keyed under prefix + "character3_", and its own fields hang
    /// off that.
    /// </summary>
    private string m_kwCharacter = "character";
    /// <summary>
    /// Normal-line story progress. Chapter, section and view are written together as one
    /// underscore-joined string under the playerProgress key. For example, chapter 2, section 3,
    /// view 1 is stored as "2_3_1" and split back by ParseNormalProgressString.
    /// </summary>
    [XmlElement("playerProgress_chapter")]
    public int m_chapterProgress = 0;
    [XmlElement("playerProgress_section")]
    public int m_sectionProgress = 1;
    private string m_kwNormalPlayerProgress = "playerProgress";
    /// <summary>
    /// Treated as a flag by IsNormalProgressViewed: 0 means not viewed, any other value means
    /// viewed.
    /// </summary>
    [XmlElement("playerProgress_view")]
    public int m_viewProgress = 0;
    /// <summary>
    /// Advance-line counterpart of the three normal progress numbers, stored as one string under
    /// advancePlayerProgress. When parsing fails, LoadDefaultAdvanceProgressNum sets chapter 1, not
    /// the 0 used on the normal line.
    /// </summary>
    [XmlElement("advancePlayerProgress_chapter")]
    public int m_advanceChapterProgress = 0;
    [XmlElement("advancePlayerProgress_section")]
    public int m_advanceSectionProgress = 1;
    private string m_kwAdvancePlayerProgress = "advancePlayerProgress";
    [XmlElement("advancePlayerProgress_view")]
    public int m_advanceViewProgress = 0;
    /// <summary>
    /// Stored as 1 or 0 by SaveAdvanceModeSwitcher. Load treats any non-zero value as true and a
    /// missing key as false.
    /// </summary>
    private string m_kwHasSwitchToInstanceMode = "hasSwitchToInstanceMode";
    [XmlElement("hasSwitchToInstanceMode")]
    public bool m_hasSwitchToInstanceMode = false;
    /// <summary>
    /// Record grid indexed [chapter][section]. PreAllocateSaveRecords fills it with 8 chapters of 5
    /// records, and ApplyRecord and GetRecord bounds-check against these counts. Each record
    /// persists itself under prefix + "mainLineRecords_" + chapter + "_" + section + "_".
    /// </summary>
    [XmlIgnore]
    private List<List<SaveRecord>> m_mainLineRecords = new List<List<SaveRecord>>();
    private string m_kwMainLineRecords = "mainLineRecords";
    /// <summary>
    /// Current section per sub-line, indexed by SubLineType value 0 to 3. Each element is its own
    /// int key, subLineProgresses0 to subLineProgresses3. A missing key loads as 1, the same value
    /// LoadDefaultNormalSubLineProgress sets.
    /// </summary>
    [XmlArray("subLineProgresses")]
    [XmlArrayItem("p", typeof(int))]
    public int[] m_subLineProgress = new int[4];
    private string m_kwSubLineProgress = "subLineProgresses";
    /// <summary>
    /// Per-sub-line viewed flag read by IsNormalProgressViewed; zero means not viewed. Keys are
    /// subLineViewProgresses0 to 3, and a missing key loads as 0.
    /// </summary>
    [XmlArray("subLineViewProgresses")]
    [XmlArrayItem("v", typeof(int))]
    public int[] m_subLineViewProgress = new int[4];
    private string m_kwSubLineViewProgress = "subLineViewProgresses";
    /// <summary>
    /// Advance-mode counterpart of m_subLineProgress, using the same indexing, one key per element
    /// and missing-key default of 1.
    /// </summary>
    [XmlArray("advanceSubLineProgresses")]
    [XmlArrayItem("p", typeof(int))]
    public int[] m_advanceSubLineProgress = new int[4];
    private string m_kwAdvanceSubLineProgress = "advanceSubLineProgresses";
    /// <summary>
    /// Advance-mode counterpart of m_subLineViewProgress. Saved one key per element, and a missing
    /// key loads as 0.
    /// </summary>
    [XmlArray("advanceSubLineViewProgresses")]
    [XmlArrayItem("p", typeof(int))]
    public int[] m_advanceSubLineViewProgress = new int[4];
    private string m_kwAdvanceSubLineViewProgress = "advanceSubLineViewProgresses";
    /// <summary>
    /// Sub-line record grid: 4 sub-lines of 5 records each, indexed by SubLineType value and then
    /// section. Each record is keyed prefix + "subLineRecords_" + i + "_" + j + "_".
    /// </summary>
    [XmlIgnore]
    private List<List<SaveRecord>> m_subLineRecords = new List<List<SaveRecord>>();
    private string m_kwSubLineRecords = "subLineRecords";
    /// <summary>
    /// Packed into two ints on save: flags 0 to 31 go to the tutorialFlags key and flags 32 to 63
    /// to tutorialFlags1. MagicInitTutorialProgress unpacks them on load.
    /// </summary>
    [XmlArray("tutorialFlags")]
    [XmlArrayItem("f", typeof(bool))]
    public bool[] m_tutorialFlags = new bool[64]; // int(uint32) = 32 bits, so two count needed for a large progress
    private string m_kwTutorialFlagBoolsToInt = "tutorialFlags";
    private string m_kwTutorialFlagBoolsToInt1 = "tutorialFlags1";
    /// <summary>
    /// Upper limit checked by AddEquipmentToStorage. It is static and not readonly, so it is shared
    /// by every instance and can be changed at run time.
    /// </summary>
    public static int STORAGE_CAPACITY = 600;

    /// <summary>
    /// Roster. Element i persists under prefix + "character" + i + "_", so list position and stored
    /// key index must agree. SetPrefix and the removal methods keep that true, and Load stops
    /// scanning at the first index with no stored "_unitID" key.
    /// </summary>
    [XmlArray("characters")]
    [XmlArrayItem("SC", typeof(SaveCharacter))]
    public List<SaveCharacter> m_characterList = new List<SaveCharacter>();
    /// <summary>
    /// Stored as an int; a missing key loads as 1, the same value RestoreDefault sets.
    /// </summary>
    [XmlElement("formationLevel")]
    public int m_formationLevel = 1;
    public string m_kwFormationLevel = "formationLevel";
    [XmlElement("usingFormationType")]
    public int m_usingFormationType = 0;
    public string m_kwUsingFormationType = "usingFormationType";
    /// <summary>
    /// One enable flag per formation type, each saved under formationTypeEnable + index as 1 or 0.
    /// Type 0 defaults to enabled and the rest to disabled, both on load and in RestoreDefault.
    /// FormationUnlockCount counts the true entries.
    /// </summary>
    [XmlArray("formationTypeEnable")]
    [XmlArrayItem("e", typeof(bool))]
    public bool[] m_formationTypeEnable = new bool[12];
    public string m_kwFormationTypeEnable = "formationTypeEnable";
    [XmlElement("combatItemLevel")]
    public int m_combatItemLevel = 1;
    private string m_kwCombatItemLevel = "combatItemLevel";
    [XmlElement("combatItemCarryLevel")]
    public int m_combatItemCarryLevel = 1;
    private string m_kwCombatItemCarryLevel = "combatItemCarryLevel";
    /// <summary>
    /// Items currently carried. UseCombatItem only decrements it while it is above 0, so that path
    /// never takes it negative. RestoreDefault sets 8, while Load uses 1 when the key is missing.
    /// </summary>
    [XmlElement("combatItemCarryCount")]
    public int m_combatItemCarryCount = 8;
    private string m_kwCombatItemCarryCount = "combatItemCarryCount";
    /// <summary>
    /// Lifetime count of combat items used. It is raised together with each successful
    /// UseCombatItem and saved right after.
    /// </summary>
    [XmlElement("liveTimeUsedCombatItem")]
    public int m_liveTimeUsedCombatItem = 0;
    private string m_kwLiveTimeUsedCombatItem = "liveTimeUsedCombatItem";
    /// <summary>
    /// Equipment storage. Element i persists under prefix + "storage" + i + "_", and Load stops at
    /// the first index lacking an "_eqID" key. Indices must therefore stay contiguous, which
    /// DeleteEquipmentFromStorage keeps by re-keying.
    /// </summary>
    [XmlArray("storage")]
    [XmlArrayItem("SE", typeof(SaveEquipment))]
    public List<SaveEquipment> m_storage = new List<SaveEquipment>();
    private string m_kwStorage = "storage";
    /// <summary>
    /// Current cash, changed through AddCash and SubCash, each of which saves at once through
    /// SaveCash.
    /// </summary>
    [XmlElement("cash")]
    public int m_cash = 0;
    /// <summary>
    /// Lifetime cash gained. The field is private, so XmlSerializer does not write it despite the
    /// attribute; it persists only through the liveTimeGainCash PlayerPrefs key.
    /// </summary>
    [XmlElement("liveTimeGainCash")]
    private int m_liveTimeGainCash = 0;
    private string m_kwCash = "cash";
    private string m_kwLiveTimeGainCash = "liveTimeGainCash";

    /// <summary>
    /// Last played line, chapter and section. The enum is stored as its int value and cast back on
    /// load, with a missing key giving 0.
    /// </summary>
    [XmlElement("lastPlayedLineType")]
    public ChapterCollection.LineType m_lastPlayedLineType = ChapterCollection.LineType.Main;
    private string m_kwlastPlayedLineType = "lastPlayedLineType";
    [XmlElement("lastPlayedChapter")]
    public int m_lastPlayedChapter = 0;
    private string m_kwlastPlayedChapter = "lastPlayedChapter";
    [XmlElement("lastPlayedSection")]
    public int m_lastPlayedSection = 1;
    private string m_kwlastPlayedSection = "lastPlayedSection";

    /// <summary>
    /// 64 earned flags, packed two ints wide like m_tutorialFlags. The keys are earnedAchievement
    /// for flags 0 to 31 and earnedAchievement1 for flags 32 to 63.
    /// </summary>
    [XmlArray("earnedAchievement")]
    [XmlArrayItem("e", typeof(bool))]
    public bool[] m_earnedAchievement = new bool[64];
    private string m_kwEarnedAchievement = "earnedAchievement";
    private string m_kwEarnedAchievement1 = "earnedAchievement1";

    /// <summary>
    /// 64 shared flags, packed the same way under sharedAchievement and sharedAchievement1.
    /// </summary>
    [XmlArray("sharedAchievement")]
    [XmlArrayItem("e", typeof(bool))]
    public bool[] m_sharedAchievement = new bool[64];
    private string m_kwSharedAchievement = "sharedAchievement";
    private string m_kwSharedAchievement1 = "sharedAchievement1";

    /// <summary>
    /// 64 reward-claimed flags, packed the same way. HasRewardNotClaimed compares them index by
    /// index with m_earnedAchievement.
    /// </summary>
    [XmlArray("rewardedAchievement")]
    [XmlArrayItem("e", typeof(bool))]
    public bool[] m_rewardedAchievement = new bool[64];
    private string m_kwRewardedAchievement = "rewardedAchievement";
    private string m_kwRewardedAchievement1 = "rewardedAchievement1";

    /// <summary>
    /// Capped at 10,000,000 by IncrementCount, which does not save. SaveKillCount or Save must run
    /// to persist it.
    /// </summary>
    [XmlElement("killCount")]
    public int m_killCount = 0;
    private string m_kwKillCount = "killCount";

    /// <summary>
    /// Not in the XML. It is read back by Load and ReadyPersistData, where a missing key reads as
    /// 1, so an absent entry counts as purchased.
    /// </summary>
    [XmlIgnore]
    public bool m_storyLevelsPurchased = false;
    /// <summary>
    /// Not in the XML. Load reads it with default 1, so an absent key counts as purchased. It is
    /// written only by SaveAdvanceLevelsPurchased, reached from SetAdvanceLevelsPurchased.
    /// </summary>
    [XmlIgnore]
    public bool m_advanceLevelsPurchased = false;
    private string m_kwStoryLevelsPurchased = "slp";  // bad renamed
    private string m_kwAdvanceLevelsPurchased = "alp"; // bad renamed

    /// <summary>
    /// Capped at 10,000 by IncrementFBShareCount, which does not save by itself.
    /// </summary>
    [XmlElement("fbShareCount")]
    public int m_fbShareCount = 0;
    private string m_kwFBShareCount = "fbShareCount";

    /// <summary>
    /// Loaded with PlayerPrefs.GetString without a default, which yields an empty string when the
    /// key is absent.
    /// </summary>
    [XmlElement("fbUserID")]
    public string m_fbUserID = string.Empty;
    private string m_kwFBUserID = "fbUserID";

    /// <summary>
    /// Saved by SaveConfig as 1 or 0. A missing key loads as 1, meaning shown.
    /// </summary>
    [XmlElement("showPlayerHeadHealthbarInBattle")]
    public bool m_showPlayerHeadHealthbarInBattle = true;
    private string m_kwShowPlayerHeadHealthbarInBattle = "showPlayerHeadHealthbarInBattle";

    /// <summary>
    /// Int value of a GameDef.Language, kept out of the XML. SetUsingLanguage changes only memory;
    /// SaveUsingLanguage or Save writes the usingLang key.
    /// </summary>
    [XmlIgnore]
    public int m_usingLanguage = 0;
    private string m_kwUsingLanguage = "usingLang";

    /// <summary>
    /// Saved as 1 or 0. Load reads it with default 1, so a missing key gives true.
    /// </summary>
    [XmlElement("hasDoneFirstTimeSelectLang")]
    public bool m_hasDoneFirstTimeSelectLang = false;
    private string m_kwHasDoneFirstTimeSelectLang = "hasDoneFirstTimeSelectLang";

    /// <summary>
    /// Sets no prefix, builds no record grid and reads nothing. XmlSerializer requires a public
    /// parameterless constructor. ReadyPersistData must run afterwards to fill the record grid and
    /// the members the XML does not carry.
    /// </summary>
    public SaveTrunk()
	{

	}

    public SaveTrunk(string prefix)
    {
        // The prefix must be set before the grid is built, because every record key starts with
        // it. Load then needs the grid already in place to rebuild it.
        m_savePrefix = prefix;
        PreAllocateSaveRecords();

        Load();
    }

    /// <summary>
    /// Re-keys every roster and storage entry to prefix + keyword + its list index. The record grid
    /// keeps the keys it was built with; ReadyPersistData rebuilds it from the current prefix.
    /// </summary>
    public void SetPrefix(string prefix)
    {
        m_savePrefix = prefix;

        for (int i = 0; i < m_characterList.Count; i++)
        {
            m_characterList[i].SetPrefix(m_savePrefix + m_kwCharacter + i.ToString() + "_");
        }

        for (int i = 0; i < m_storage.Count; i++)
        {
            m_storage[i].SetPrefix(m_savePrefix + m_kwStorage + i.ToString() + "_");
        }
    }

    /// <summary>
    /// Fills in state the XML does not carry: story purchase flag, record grid and language. Call
    /// it after the prefix is set.
    /// </summary>
    public void ReadyPersistData()
    {
        // A missing key reads as 1, so with no stored value the story levels count as purchased.
        m_storyLevelsPurchased = (PlayerPrefs.GetInt(m_savePrefix + m_kwStoryLevelsPurchased, 1) == 0 ? false : true);

        // PreAllocateSaveRecords appends. On the empty lists left by the parameterless constructor
        // this gives exactly 8×5 and 4×5; each record is then constructed again from its key.
        PreAllocateSaveRecords();
        for (int i = 0; i < m_mainLineRecords.Count; i++)
        {
            for (int j = 0; j < m_mainLineRecords[i].Count; j++)
            {
                m_mainLineRecords[i][j] = new SaveRecord(m_savePrefix + m_kwMainLineRecords + "_" + i.ToString() + "_" + j.ToString() + "_");
            }
        }
        for (int i = 0; i < m_subLineRecords.Count; i++)
        {
            for (int j = 0; j < m_subLineRecords[i].Count; j++)
            {
                m_subLineRecords[i][j] = new SaveRecord(m_savePrefix + m_kwSubLineRecords + "_" + i.ToString() + "_" + j.ToString() + "_");
            }
        }

        m_usingLanguage = PlayerPrefs.GetInt(m_savePrefix + m_kwUsingLanguage, 0);
    }

    /// <summary>
    /// Appends 8 main-line chapter lists and 4 sub-line lists, each with 5 records, to whatever the
    /// grids already hold. It does not clear them first. Keys follow the pattern prefix +
    /// "mainLineRecords_2_4_" for chapter 2, section 4.
    /// </summary>
    private void PreAllocateSaveRecords()
    {
        for (int i = 0; i < 8; i++)
        {
            m_mainLineRecords.Add(new List<SaveRecord>());
            for (int j = 0; j < 5; j++)
            {
                m_mainLineRecords[i].Add(new SaveRecord(m_savePrefix + m_kwMainLineRecords + "_" + i.ToString() + "_" + j.ToString() + "_"));
            }
        }

        for (int i = 0; i < 4; i++)
        {
            m_subLineRecords.Add(new List<SaveRecord>());
            for (int j = 0; j < 5; j++)
            {
                m_subLineRecords[i].Add(new SaveRecord(m_savePrefix + m_kwSubLineRecords + "_" + i.ToString() + "_" + j.ToString() + "_"));
            }
        }
    }

    /// <summary>
    /// Writes every group through its own writer, and each writer flushes with PlayerPrefs.Save, so
    /// one call flushes many times. The writers touch separate keys, so their order does not change
    /// the stored result.
    /// </summary>
    public override void Save()
    {
        SaveNormalProgress();
        SaveAdvanceProgress();
        SaveAdvanceModeSwitcher();
        SaveMainLineRecord();
        SaveNormalSubLineProgresses();
        SaveAdvanceSubLineProgresses();
        SaveSubLineRecord();
        SaveCharacters();
        SaveTutorialProgress();
        SaveFormationLevel();
        SaveUsingFormationType();
        SaveFormationTypeEnable();
        SaveCombatItemLevel();
        SaveCombatItemCarryLevel();
        SaveCombatItemCarryCount();
        SaveLiveTimeUsedCombatItem();
        SaveStorage();
        SaveCash();
        SaveLastPlayedLevel();
        SaveEarnedAchievement();
        SaveSharedAchievement();
        SaveRewardedAchievement();
        SaveKillCount();
        SaveFBShareCount();
        SaveFBUserID();
        SaveConfig();
        SaveStoryLevelsPurchased();
        SaveUsingLanguage();
        SaveHasDoneFirstTimeSelectLang();
    }

    /// <summary>
    /// Joins the three numbers with underscores, e.g. chapter 0, section 1, view 0 becomes "0_1_0".
    /// Load checks for this key to decide whether a save exists at all.
    /// </summary>
    public void SaveNormalProgress()
    {
        PlayerPrefs.SetString(m_savePrefix + m_kwNormalPlayerProgress, m_chapterProgress.ToString()
            + "_" + m_sectionProgress.ToString()
            + "_" + m_viewProgress.ToString());
        PlayerPrefs.Save();
    }

    public void SaveAdvanceProgress()
    {
        PlayerPrefs.SetString(m_savePrefix + m_kwAdvancePlayerProgress, m_advanceChapterProgress.ToString()
            + "_" + m_advanceSectionProgress.ToString()
            + "_" + m_advanceViewProgress.ToString());
        PlayerPrefs.Save();
    }

    public void SaveAdvanceModeSwitcher()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwHasSwitchToInstanceMode, (m_hasSwitchToInstanceMode ? 1 : 0));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each record writes itself under the key it was built with. One flush follows the whole grid.
    /// </summary>
    public void SaveMainLineRecord()
    {
        for (int i = 0; i < m_mainLineRecords.Count; i++)
        {
            for (int j = 0; j < m_mainLineRecords[i].Count; j++)
            {
                m_mainLineRecords[i][j].Save();
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes one int per sub-line under subLineProgresses + index and subLineViewProgresses +
    /// index, matching the keys Load and Delete build.
    /// </summary>
    public void SaveNormalSubLineProgresses()
    {
        for (int i = 0; i < m_subLineProgress.Length; i++)
        {
            PlayerPrefs.SetInt(m_savePrefix + m_kwSubLineProgress + i.ToString(), m_subLineProgress[i]);
        }
        for (int i = 0; i < m_subLineViewProgress.Length; i++)
        {
            PlayerPrefs.SetInt(m_savePrefix + m_kwSubLineViewProgress + i.ToString(), m_subLineViewProgress[i]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same per-index layout as SaveNormalSubLineProgresses, under the advance keywords.
    /// </summary>
    public void SaveAdvanceSubLineProgresses()
    {
        for (int i = 0; i < m_advanceSubLineProgress.Length; i++)
        {
            PlayerPrefs.SetInt(m_savePrefix + m_kwAdvanceSubLineProgress + i.ToString(), m_advanceSubLineProgress[i]);
        }
        for (int i = 0; i < m_advanceSubLineViewProgress.Length; i++)
        {
            PlayerPrefs.SetInt(m_savePrefix + m_kwAdvanceSubLineViewProgress + i.ToString(), m_advanceSubLineViewProgress[i]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each sub-line record writes itself under its own key, followed by one flush.
    /// </summary>
    public void SaveSubLineRecord()
    {
        for (int i = 0; i < m_subLineRecords.Count; i++)
        {
            for (int j = 0; j < m_subLineRecords[i].Count; j++)
            {
                m_subLineRecords[i][j].Save();
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each character writes under its current prefix, so prefixes must already match list indices.
    /// AddCharacter assigns them in order, and RemoveCharacterAtIndex re-keys them before calling
    /// this.
    /// </summary>
    public void SaveCharacters()
    {
        foreach (SaveCharacter unit in m_characterList)
        {
            unit.Save();
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Flag i below 32 sets bit i of the first int; flag i from 32 up sets bit i−32 of the second.
    /// For example, flags 0, 2 and 33 set give 5 and 2. Flag 31 sets the sign bit, making the first
    /// int negative, which still round-trips because loading only tests bits.
    /// </summary>
    public void SaveTutorialProgress()
    {
        int progressInt = 0;
        int progressInt1 = 0;

        for (int i = 0; i < m_tutorialFlags.Length; i++)
        {
            if (i < 32)
            {
                if (m_tutorialFlags[i] == true)
                {
                    progressInt |= (1 << i);
                }
            }
            else
            {
                if (m_tutorialFlags[i] == true)
                {
                    progressInt1 |= (1 << (i - 32));
                }
            }
        }

        PlayerPrefs.SetInt(m_savePrefix + m_kwTutorialFlagBoolsToInt, progressInt);
        PlayerPrefs.SetInt(m_savePrefix + m_kwTutorialFlagBoolsToInt1, progressInt1);
        PlayerPrefs.Save();
    }

    public void SaveFormationLevel()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwFormationLevel, m_formationLevel);
        PlayerPrefs.Save();
    }

    public void SaveUsingFormationType()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwUsingFormationType, m_usingFormationType);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// One key per formation type, formationTypeEnable0 and up, each holding 1 or 0.
    /// </summary>
    public void SaveFormationTypeEnable()
    {
        for (int i = 0; i < m_formationTypeEnable.Length; i++)
        {
            PlayerPrefs.SetInt(m_savePrefix + m_kwFormationTypeEnable + i.ToString(), (m_formationTypeEnable[i] ? 1 : 0));
        }
        PlayerPrefs.Save();
    }

    public void SaveCombatItemLevel()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwCombatItemLevel, m_combatItemLevel);
        PlayerPrefs.Save();
    }

    public void SaveCombatItemCarryLevel()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwCombatItemCarryLevel, m_combatItemCarryLevel);
        PlayerPrefs.Save();
    }

    public void SaveCombatItemCarryCount()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwCombatItemCarryCount, m_combatItemCarryCount);
        PlayerPrefs.Save();
    }

    public void SaveLiveTimeUsedCombatItem()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwLiveTimeUsedCombatItem, m_liveTimeUsedCombatItem);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each entry writes under its current prefix, so indices must already be contiguous from 0 for
    /// Load to find them all.
    /// </summary>
    public void SaveStorage()
    {
        foreach (SaveEquipment item in m_storage)
        {
            item.Save();
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes current cash and lifetime gained cash together, so both AddCash and
    /// AddLiveTimeGainCash persist both values.
    /// </summary>
    public void SaveCash()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwCash, m_cash);
        PlayerPrefs.SetInt(m_savePrefix + m_kwLiveTimeGainCash, m_liveTimeGainCash);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The line type is stored as its underlying int, and Load casts it straight back to
    /// ChapterCollection.LineType.
    /// </summary>
    public void SaveLastPlayedLevel()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwlastPlayedLineType, (int)m_lastPlayedLineType);
        PlayerPrefs.SetInt(m_savePrefix + m_kwlastPlayedChapter, m_lastPlayedChapter);
        PlayerPrefs.SetInt(m_savePrefix + m_kwlastPlayedSection, m_lastPlayedSection);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same two-int packing as SaveTutorialProgress. For example, earned flags 1 and 40 give 2 and
    /// 256.
    /// </summary>
    public void SaveEarnedAchievement()
    {
        int achievementEarned = 0, achievementEarned1 = 0;

        for (int i = 0; i < m_earnedAchievement.Length; i++)
        {
            if (i < 32)
            {
                if (m_earnedAchievement[i] == true)
                {
                    achievementEarned |= (1 << i);
                }
            }
            else
            {
                if (m_earnedAchievement[i] == true)
                {
                    achievementEarned1 |= (1 << (i - 32));
                }
            }
        }

        PlayerPrefs.SetInt(m_savePrefix + m_kwEarnedAchievement, achievementEarned);
        PlayerPrefs.SetInt(m_savePrefix + m_kwEarnedAchievement1, achievementEarned1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Packs shared flags into sharedAchievement (bits 0 to 31) and sharedAchievement1 (bits 32 to
    /// 63).
    /// </summary>
    public void SaveSharedAchievement()
    {
        int achievementShared = 0, achievementShared1 = 0;

        for (int i = 0; i < m_sharedAchievement.Length; i++)
        {
            if (i < 32)
            {
                if (m_sharedAchievement[i] == true)
                {
                    achievementShared |= (1 << i);
                }
            }
            else
            {
                if (m_sharedAchievement[i] == true)
                {
                    achievementShared1 |= (1 << (i - 32));
                }
            }
        }

        PlayerPrefs.SetInt(m_savePrefix + m_kwSharedAchievement, achievementShared);
        PlayerPrefs.SetInt(m_savePrefix + m_kwSharedAchievement1, achievementShared1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Packs reward-claimed flags into rewardedAchievement and rewardedAchievement1 the same way.
    /// </summary>
    public void SaveRewardedAchievement()
    {
        int achievementRewarded = 0, achievementRewarded1 = 0;

        for (int i = 0; i < m_rewardedAchievement.Length; i++)
        {
            if (i < 32)
            {
                if (m_rewardedAchievement[i] == true)
                {
                    achievementRewarded |= (1 << i);
                }
            }
            else
            {
                if (m_rewardedAchievement[i] == true)
                {
                    achievementRewarded1 |= (1 << (i - 32));
                }
            }
        }

        PlayerPrefs.SetInt(m_savePrefix + m_kwRewardedAchievement, achievementRewarded);
        PlayerPrefs.SetInt(m_savePrefix + m_kwRewardedAchievement1, achievementRewarded1);
        PlayerPrefs.Save();
    }

    public void SaveKillCount()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwKillCount, m_killCount);
        PlayerPrefs.Save();
    }

    public void SaveFBShareCount()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwFBShareCount, m_fbShareCount);
        PlayerPrefs.Save();
    }

    public void SaveFBUserID()
    {
        PlayerPrefs.SetString(m_savePrefix + m_kwFBUserID, m_fbUserID);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Holds only the battle health-bar setting, stored as 1 or 0.
    /// </summary>
    public void SaveConfig()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwShowPlayerHeadHealthbarInBattle, (m_showPlayerHeadHealthbarInBattle ? 1 : 0));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Called from Save and from SetStoryLevelsPurchased and UnPurchaseStoryLevels, so purchase
    /// changes are flushed at once.
    /// </summary>
    private void SaveStoryLevelsPurchased()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwStoryLevelsPurchased, (m_storyLevelsPurchased ? 1 : 0));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reached only through SetAdvanceLevelsPurchased.
    /// </summary>
    private void SaveAdvanceLevelsPurchased()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwAdvanceLevelsPurchased, (m_advanceLevelsPurchased ? 1 : 0));
        PlayerPrefs.Save();
    }

    public void SaveUsingLanguage()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwUsingLanguage, m_usingLanguage);
        PlayerPrefs.Save();
    }

    public void SaveHasDoneFirstTimeSelectLang()
    {
        PlayerPrefs.SetInt(m_savePrefix + m_kwHasDoneFirstTimeSelectLang, (m_hasDoneFirstTimeSelectLang ? 1 : 0));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The normal progress key decides whether a save exists. If present, every group is read back,
    /// each missing key falling to a default; if absent, RestoreDefault builds and writes a new
    /// game. The record grid must already be built and the roster and storage lists empty, since
    /// both are appended to; the prefix constructor ensures this.
    /// </summary>
    protected override void Load()
    {
        if (PlayerPrefs.HasKey(m_savePrefix + m_kwNormalPlayerProgress))
        {
            ParseNormalProgressString(PlayerPrefs.GetString(m_savePrefix + m_kwNormalPlayerProgress));
            ParseAdvanceProgressString(PlayerPrefs.GetString(m_savePrefix + m_kwAdvancePlayerProgress));
            // GetInt without a default returns 0 for a missing key, which maps to false.
            m_hasSwitchToInstanceMode = (PlayerPrefs.GetInt(m_savePrefix + m_kwHasSwitchToInstanceMode) == 0) ? false : true;

            // Each pre-built record is constructed again from the same key, so it holds the stored
            // record data.
            for (int i = 0; i < m_mainLineRecords.Count; i++)
            {
                for (int j = 0; j < m_mainLineRecords[i].Count; j++)
                {
                    m_mainLineRecords[i][j] = new SaveRecord(m_savePrefix + m_kwMainLineRecords + "_" + i.ToString() + "_" + j.ToString() + "_");
                }
            }
            // Missing sub-line progress keys read as 1 and view keys as 0, the same values the
            // LoadDefault helpers set.
            for (int i = 0; i < m_subLineProgress.Length; i++)
            {
                m_subLineProgress[i] = PlayerPrefs.GetInt(m_savePrefix + m_kwSubLineProgress + i.ToString(), 1);
            }
            for (int i = 0; i < m_subLineViewProgress.Length; i++)
            {
                m_subLineViewProgress[i] = PlayerPrefs.GetInt(m_savePrefix + m_kwSubLineViewProgress + i.ToString(), 0);
            }
            for (int i = 0; i < m_advanceSubLineProgress.Length; i++)
            {
                m_advanceSubLineProgress[i] = PlayerPrefs.GetInt(m_savePrefix + m_kwAdvanceSubLineProgress + i.ToString(), 1);
            }
            for (int i = 0; i < m_advanceSubLineViewProgress.Length; i++)
            {
                m_advanceSubLineViewProgress[i] = PlayerPrefs.GetInt(m_savePrefix + m_kwAdvanceSubLineViewProgress + i.ToString(), 0);
            }
            for (int i = 0; i < m_subLineRecords.Count; i++)
            {
                for (int j = 0; j < m_subLineRecords[i].Count; j++)
                {
                    m_subLineRecords[i][j] = new SaveRecord(m_savePrefix + m_kwSubLineRecords + "_" + i.ToString() + "_" + j.ToString() + "_");
                }
            }
            // Missing keys give 0, which clears all 64 flags.
            MagicInitTutorialProgress(PlayerPrefs.GetInt(m_savePrefix + m_kwTutorialFlagBoolsToInt, 0), PlayerPrefs.GetInt(m_savePrefix + m_kwTutorialFlagBoolsToInt1, 0));

            // Reads characters from index 0 upward and stops at the first index whose "_unitID"
            // key is absent. A gap at index 2 would therefore hide indices 3 onward. 9999 caps the
            // scan.
            for (int i = 0; i < 9999; i++)
            {
                if (PlayerPrefs.HasKey(m_savePrefix + m_kwCharacter + i.ToString() + "_unitID"))
                {
                    m_characterList.Add(new SaveCharacter(m_savePrefix + m_kwCharacter + i.ToString() + "_"));
                }
                else
                {
                    break;
                }
            }
            m_formationLevel = PlayerPrefs.GetInt(m_savePrefix + m_kwFormationLevel, 1);
            m_usingFormationType = PlayerPrefs.GetInt(m_savePrefix + m_kwUsingFormationType, 0);
            // Type 0 reads with default 1 so it is enabled when missing; the others default to 0.
            m_formationTypeEnable[0] = (PlayerPrefs.GetInt(m_savePrefix + m_kwFormationTypeEnable + "0", 1) == 0 ? false : true);
            for (int i = 1; i < m_formationTypeEnable.Length; i++)
            {
                m_formationTypeEnable[i] = (PlayerPrefs.GetInt(m_savePrefix + m_kwFormationTypeEnable + i.ToString(), 0) == 0 ? false : true);
            }
            m_combatItemLevel = PlayerPrefs.GetInt(m_savePrefix + m_kwCombatItemLevel, 1);
            m_combatItemCarryLevel = PlayerPrefs.GetInt(m_savePrefix + m_kwCombatItemCarryLevel, 1);
            m_combatItemCarryCount = PlayerPrefs.GetInt(m_savePrefix + m_kwCombatItemCarryCount, 1);
            m_liveTimeUsedCombatItem = PlayerPrefs.GetInt(m_savePrefix + m_kwLiveTimeUsedCombatItem, 0);
            // Same contiguous scan as the roster, keyed on "_eqID"; the first absent index ends
            // it.
            for (int i = 0; i < 9999; i++)
            {
                if (PlayerPrefs.HasKey(m_savePrefix + m_kwStorage + i.ToString() + "_eqID"))
                {
                    m_storage.Add(new SaveEquipment(m_savePrefix + m_kwStorage + i.ToString() + "_"));
                }
                else
                {
                    break;
                }
            }
            m_cash = PlayerPrefs.GetInt(m_savePrefix + m_kwCash, 0);
            m_liveTimeGainCash = PlayerPrefs.GetInt(m_savePrefix + m_kwLiveTimeGainCash, 0);
            // A missing key gives 0, cast to the line type whose value is 0.
            m_lastPlayedLineType = (ChapterCollection.LineType)PlayerPrefs.GetInt(m_savePrefix + m_kwlastPlayedLineType, 0);
            m_lastPlayedChapter = PlayerPrefs.GetInt(m_savePrefix + m_kwlastPlayedChapter, 0);
            m_lastPlayedSection = PlayerPrefs.GetInt(m_savePrefix + m_kwlastPlayedSection, 1);

            // Each achievement set is unpacked from its two ints; missing keys give 0, clearing
            // every flag.
            MagicInitAchievementEarned(PlayerPrefs.GetInt(m_savePrefix + m_kwEarnedAchievement, 0),
                                        PlayerPrefs.GetInt(m_savePrefix + m_kwEarnedAchievement1, 0));
            MagicInitAchievementShared(PlayerPrefs.GetInt(m_savePrefix + m_kwSharedAchievement, 0),
                                        PlayerPrefs.GetInt(m_savePrefix + m_kwSharedAchievement1, 0));
            MagicInitAchievementRewarded(PlayerPrefs.GetInt(m_savePrefix + m_kwRewardedAchievement, 0),
                                        PlayerPrefs.GetInt(m_savePrefix + m_kwRewardedAchievement1, 0));
            m_killCount = PlayerPrefs.GetInt(m_savePrefix + m_kwKillCount, 0);

            m_fbShareCount = PlayerPrefs.GetInt(m_savePrefix + m_kwFBShareCount, 0);
            m_fbUserID = PlayerPrefs.GetString(m_savePrefix + m_kwFBUserID);

            m_showPlayerHeadHealthbarInBattle = PlayerPrefs.GetInt(m_savePrefix + m_kwShowPlayerHeadHealthbarInBattle, 1) == 0 ? false : true;

            // Both purchase flags read as true when their keys are absent, because the default
            // passed is 1.
            m_storyLevelsPurchased = (PlayerPrefs.GetInt(m_savePrefix + m_kwStoryLevelsPurchased, 1) == 0 ? false : true);
            m_advanceLevelsPurchased = (PlayerPrefs.GetInt(m_savePrefix + m_kwAdvanceLevelsPurchased, 1) == 0 ? false : true);

            m_usingLanguage = PlayerPrefs.GetInt(m_savePrefix + m_kwUsingLanguage, 0);

            m_hasDoneFirstTimeSelectLang = (PlayerPrefs.GetInt(m_savePrefix + m_kwHasDoneFirstTimeSelectLang, 1) == 0 ? false : true);

            // Runs after the roster is loaded so that any formation member stored without a party
            // order gets one.
            PatchFixCharacterOrder();
        }
        else
        {
            // RestoreDefault ends with Save, which writes the normal progress key, so the next
            // Load takes the stored-data branch.
            RestoreDefault();
        }
    }

    /// <summary>
    /// Removes the stored keys of each group listed here. Records, characters and storage entries
    /// remove their own keys through their Delete. Fields in memory keep their current values.
    /// </summary>
    public override void Delete()
    {
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwNormalPlayerProgress);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwAdvancePlayerProgress);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwHasSwitchToInstanceMode);
        for (int i = 0; i < m_mainLineRecords.Count; i++)
        {
            for (int j = 0; j < m_mainLineRecords[i].Count; j++)
            {
                m_mainLineRecords[i][j].Delete();
            }
        }
        for (int i = 0; i < m_subLineProgress.Length; i++)
        {
            PlayerPrefs.DeleteKey(m_savePrefix + m_kwSubLineProgress + i.ToString());
        }
        for (int i = 0; i < m_advanceSubLineProgress.Length; i++)
        {
            PlayerPrefs.DeleteKey(m_savePrefix + m_kwAdvanceSubLineProgress + i.ToString());
        }
        for (int i = 0; i < m_subLineViewProgress.Length; i++)
        {
            PlayerPrefs.DeleteKey(m_savePrefix + m_kwSubLineViewProgress + i.ToString());
        }
        for (int i = 0; i < m_advanceSubLineViewProgress.Length; i++)
        {
            PlayerPrefs.DeleteKey(m_savePrefix + m_kwAdvanceSubLineViewProgress + i.ToString());
        }
        for (int i = 0; i < m_subLineRecords.Count; i++)
        {
            for (int j = 0; j < m_subLineRecords[i].Count; j++)
            {
                m_subLineRecords[i][j].Delete();
            }
        }
        foreach (SaveCharacter unit in m_characterList)
        {
            unit.Delete();
        }
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwTutorialFlagBoolsToInt);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwTutorialFlagBoolsToInt1);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwFormationLevel);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwUsingFormationType);
        for (int i = 0; i < m_formationTypeEnable.Length; i++)
        {
            PlayerPrefs.DeleteKey(m_savePrefix + m_kwFormationTypeEnable + i.ToString());
        }
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwCombatItemLevel);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwCombatItemCarryLevel);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwCombatItemCarryCount);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwLiveTimeUsedCombatItem);
        foreach (SaveEquipment item in m_storage)
        {
            item.Delete();
        }
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwCash);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwLiveTimeGainCash);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwlastPlayedLineType);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwlastPlayedChapter);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwlastPlayedSection);

        PlayerPrefs.DeleteKey(m_savePrefix + m_kwEarnedAchievement);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwEarnedAchievement1);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwSharedAchievement);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwSharedAchievement1);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwRewardedAchievement);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwRewardedAchievement1);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwKillCount);

        PlayerPrefs.DeleteKey(m_savePrefix + m_kwFBShareCount);
        PlayerPrefs.DeleteKey(m_savePrefix + m_kwFBUserID);

        PlayerPrefs.DeleteKey(m_savePrefix + m_kwShowPlayerHeadHealthbarInBattle);
    }

    // Set the save only to default new game for 1st time players.
    public void RestoreDefault()
    {
        // Sets every group back to a starting state. It deletes stored characters and storage
        // entries before clearing the lists, so Load's index scans meet only the new entries. It
        // seeds one character and one equipment item, then Save writes all groups, including the
        // progress key Load looks for.
        LoadDefaultNormalProgressNum();
        LoadDefaultAdvanceProgressNum();
        m_hasSwitchToInstanceMode = false;
        LoadDefaultNormalSubLineProgress();
        LoadDefaultAdvanceSubLineProgress();
        LoadDefaultTutorialProgress();

        foreach (SaveCharacter unit in m_characterList)
        {
            unit.Delete();
        }
        m_characterList.Clear();
        // The starting character at index 0 is built directly rather than through AddCharacter, so
        // SaveCharacters does not run here. The Save call at the end writes it.
        m_characterList.Add(new SaveCharacter(m_savePrefix + m_kwCharacter + "0_", "002", 0, 1, 1, 5, 0, 2, "0100401", string.Empty, string.Empty));

        m_formationLevel = 1;
        m_usingFormationType = 0;
        m_formationTypeEnable[0] = true;
        for (int i = 1; i < m_formationTypeEnable.Length; i++)
        {
            m_formationTypeEnable[i] = false;
        }

        m_combatItemLevel = 1;
        m_combatItemCarryLevel = 1;
        m_combatItemCarryCount = 8;
        m_liveTimeUsedCombatItem = 0;
        foreach (SaveEquipment item in m_storage)
        {
            item.Delete();
        }
        m_storage.Clear();
        // Storage was just cleared, so this item takes index 0. AddEquipmentToStorage also runs
        // SaveStorage itself.
        AddEquipmentToStorage("0100101", string.Empty);

        m_cash = 0;
        m_liveTimeGainCash = 0;

        m_lastPlayedLineType = ChapterCollection.LineType.Main;
        m_lastPlayedChapter = 0;
        m_lastPlayedSection = 1;

        LoadDefaultAchievementEarned();
        LoadDefaultAchievementShared();
        LoadDefaultAchievementRewarded();
        m_killCount = 0;
        
        m_fbShareCount = 0;
        m_fbUserID = string.Empty;

        m_showPlayerHeadHealthbarInBattle = true;

        // Persists every reset value, so a fresh game exists in PlayerPrefs after this returns.
        Save();
    }

    /// <summary>
    /// Removing index 1 from [A, B, C]: all three stored entries are deleted and B is dropped. A
    /// keeps character0_ and C is re-keyed from character2_ to character1_, then both are written
    /// again. An index outside 0..Count−1 logs a warning and returns false with the list untouched.
    /// </summary>
    public bool RemoveCharacterAtIndex(int index)
    {
        if (index >= 0 && index < m_characterList.Count)
        {
            foreach (SaveCharacter unit in m_characterList)
            {
                unit.Delete();
            }

            m_characterList.RemoveAt(index);
            for (int i = 0; i < m_characterList.Count; i++)
            {
                m_characterList[i].SetPrefix(m_savePrefix + m_kwCharacter + i.ToString() + "_");
            }
            SaveCharacters();

            return true;
        }

        Debug.LogWarning("Failed to remove unit at index: " + index.ToString());
        return false;
    }

    /// <summary>
    /// Deletes each character's stored keys and empties the list without saving. The next
    /// AddCharacter therefore starts again at index 0.
    /// </summary>
    public void RemoveAllCharacters()
    {
        foreach (SaveCharacter unit in m_characterList)
        {
            unit.Delete();
        }

        m_characterList.Clear();
    }

    /// <summary>
    /// Rejects a null or empty ID and any ID already in the roster, logging a warning and returning
    /// false. Otherwise the new character takes index Count, so its key matches its list position.
    /// This overload passes 1 and 1 where the longer overloads pass techLv and spellLv, and
    /// SaveCharacters then rewrites the whole roster.
    /// </summary>
    public bool AddCharacter(string unitID, int exp, int arenaPosition, int arenaPartyOrder, int tactics)
    {
        if (string.IsNullOrEmpty(unitID))
        {
            Debug.LogWarning("unitID can't be empty.");
            return false;
        }

        bool exist = false;

        foreach (SaveCharacter unit in m_characterList)
        {
            if (unit.m_unitID == unitID)
            {
                exist = true;
                break;
            }
        }
        if (exist)
        {
            Debug.LogWarning("unitID: " + unitID + " exist.");
            return false;
        }
        else
        {
            int index = m_characterList.Count;
            m_characterList.Add(new SaveCharacter(m_savePrefix + m_kwCharacter + index.ToString() + "_", unitID, exp, 1, 1, arenaPosition, arenaPartyOrder, tactics));
            SaveCharacters();
            return true;
        }
    }

    /// <summary>
    /// Same checks and indexing as the shorter overload, with explicit tech and spell levels and
    /// weapon, armor and trinket IDs passed through.
    /// </summary>
    public bool AddCharacter(string unitID, int exp, int techLv, int spellLv, int arenaPosition, int arenaPartyOrder, int tactics, string weaponID, string armorID, string trinketID)
    {
        if (string.IsNullOrEmpty(unitID))
        {
            Debug.LogWarning("unitID can't be empty.");
            return false;
        }

        bool exist = false;

        foreach (SaveCharacter unit in m_characterList)
        {
            if (unit.m_unitID == unitID)
            {
                exist = true;
                break;
            }
        }
        if (exist)
        {
            Debug.LogWarning("unitID: " + unitID + " exist.");
            return false;
        }
        else
        {
            int index = m_characterList.Count;
            m_characterList.Add(new SaveCharacter(m_savePrefix + m_kwCharacter + index.ToString() + "_", unitID, exp, techLv, spellLv, arenaPosition, arenaPartyOrder, tactics, weaponID, armorID, trinketID));
            SaveCharacters();
            return true;
        }
    }

    /// <summary>
    /// Same checks and indexing again, also passing an addition ID for each of the three equipment
    /// slots.
    /// </summary>
    public bool AddCharacter(string unitID, int exp, int techLv, int spellLv, int arenaPosition, int arenaPartyOrder, int tactics, string weaponID, string weaponAdditionID, string armorID, string armorAdditionID, string trinketID, string trinketAdditionID)
    {
        if (string.IsNullOrEmpty(unitID))
        {
            Debug.LogWarning("unitID can't be empty.");
            return false;
        }

        bool exist = false;

        foreach (SaveCharacter unit in m_characterList)
        {
            if (unit.m_unitID == unitID)
            {
                exist = true;
                break;
            }
        }
        if (exist)
        {
            Debug.LogWarning("unitID: " + unitID + " exist.");
            return false;
        }
        else
        {
            int index = m_characterList.Count;
            m_characterList.Add(new SaveCharacter(m_savePrefix + m_kwCharacter + index.ToString() + "_", unitID, exp, techLv, spellLv, arenaPosition, arenaPartyOrder, tactics, weaponID, weaponAdditionID, armorID, armorAdditionID, trinketID, trinketAdditionID));
            SaveCharacters();
            return true;
        }
    }

    /// <summary>
    /// A null or empty ID returns false without searching; otherwise the match is an exact string
    /// comparison with each unit ID.
    /// </summary>
    public bool CharacterExist(string unitID)
    {
        if (!string.IsNullOrEmpty(unitID))
        {
            foreach (SaveCharacter unit in m_characterList)
            {
                if (unitID == unit.m_unitID)
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Counts characters with a formation position (not −1) whose tactics equal the Manual value.
    /// Party order is not considered.
    /// </summary>
    public int CurrentManualMemberCount()
    {
        int result = 0;

        foreach (SaveCharacter character in m_characterList)
        {
            if (character.m_arenaFormationPos != -1 && character.m_tactics == (int)GameDef.CharacterTacticsType.Manual)
            {
                result++;
            }
        }

        return result;
    }

    /// <summary>
    /// Same count as CurrentManualMemberCount, for the SemiAuto tactics value.
    /// </summary>
    public int CurrentSemiAutoMemberCount()
    {
        int result = 0;

        foreach (SaveCharacter character in m_characterList)
        {
            if (character.m_arenaFormationPos != -1 && character.m_tactics == (int)GameDef.CharacterTacticsType.SemiAuto)
            {
                result++;
            }
        }

        return result;
    }

    /// <summary>
    /// Same count for the Auto tactics value.
    /// </summary>
    public int CurrentAutoMemberCount()
    {
        int result = 0;

        foreach (SaveCharacter character in m_characterList)
        {
            if (character.m_arenaFormationPos != -1 && character.m_tactics == (int)GameDef.CharacterTacticsType.Auto)
            {
                result++;
            }
        }

        return result;
    }

    /// <summary>
    /// Counts only characters with both a position and a party order set. A character placed with
    /// order −1 is left out, which AddCharacterToFormation and PatchFixCharacterOrder rely on when
    /// picking the next order.
    /// </summary>
    public int MemberCountInFormation()
    {
        int result = 0;

        foreach (SaveCharacter character in m_characterList)
        {
            if (character.m_arenaFormationPos != -1 && character.m_arenaPartyOrder != -1)
            {
                result++;
            }
        }

        return result;
    }

    /// <summary>
    /// Gives the first character with the ID a position, the next party order and a tactic. It
    /// returns false when the ID is not in the roster. Changes stay in memory until a later
    /// SaveCharacters or Save.
    /// </summary>
    public bool AddCharacterToFormation(string ID, int pos, int tactic)
    {
        foreach (SaveCharacter character in m_characterList)
        {
            if (character.m_unitID == ID)
            {
                character.m_arenaFormationPos = pos;
                // Counted after the position is set but before the order is. A newcomer still has
                // order −1 and is not counted, so with members at orders 0 and 1 it gets 2.
                character.m_arenaPartyOrder = MemberCountInFormation();
                character.m_tactics = tactic;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Clears only the first character found at that position, then closes the gap in party orders.
    /// It returns false if nobody holds the position. Nothing is saved here.
    /// </summary>
    public bool RemoveCharacterFromFormation(int pos)
    {
        foreach (SaveCharacter character in m_characterList)
        {
            if (character.m_arenaFormationPos == pos)
            {
                character.m_arenaFormationPos = -1;
                character.m_arenaPartyOrder = -1;
                RearrangeCharacterOrders();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// the order can't have any gaps, we need to do a shifting
    /// </summary>
    private void RearrangeCharacterOrders()
    {
        // we always start from order 0
        for (int i = 0; i <= 4; i++)
        {
            // Walks orders 0 to 4, so five slots. For orders 0, 2, 3: order 1 is missing, so the
            // holder of 2 moves to 1. Order 2 is then missing, so the holder of 3 moves to 2.
            // Order 3 finds no higher order, leaving 0, 1, 2.
            if (!OrderExistInCharacters(i))
            {
                MagicShiftCharacterOrder(i);
            }
        }
    }

    /// <summary>
    /// fixed patches assign to legacy cause null party order bug
    /// will be harmless
    /// </summary>
    private void PatchFixCharacterOrder()
    {
        // Each fixed character takes the current member count. With members at orders 0 and 1 plus
        // two placed characters lacking an order, the first gets 2. It is now counted, so the
        // second gets 3.
        foreach (SaveCharacter character in m_characterList)
        {
            if (character.m_arenaFormationPos != -1 && character.m_arenaPartyOrder == -1)
            {
                character.m_arenaPartyOrder = MemberCountInFormation();
            }
        }
    }

    /// <summary>
    /// Only characters with a formation position count. A character left holding an order without a
    /// position is ignored.
    /// </summary>
    private bool OrderExistInCharacters(int order)
    {
        foreach (SaveCharacter character in m_characterList)
        {
            if (character.m_arenaPartyOrder == order && character.m_arenaFormationPos != -1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Searches orders target+1 up to 4 in ascending order and moves the first holder found down to
    /// target. At most one character moves per call, and it returns false when no higher order is
    /// held.
    /// </summary>
    private bool MagicShiftCharacterOrder(int target)
    {
        // magic shifting try from the character by target order + 1
        for (int i = target + 1; i <= 4; i++)
        {
            foreach (SaveCharacter character in m_characterList)
            {
                if (character.m_arenaPartyOrder == i && character.m_arenaFormationPos != -1)
                {
                    character.m_arenaPartyOrder = target;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false for an unknown ID. Otherwise only the position is tested, so a placed
    /// character without a party order still counts as in the formation.
    /// </summary>
    public bool IsMemberInFormation(string ID)
    {
        SaveCharacter character = GetSaveCharacter(ID);
        if (character == null)
        {
            return false;
        }

        if (character.m_arenaFormationPos != -1)
        {
            return true;
        }

        return false;
    }

    public int FormationLevel()
    {
        return m_formationLevel;
    }

    public int CombatItemLevel()
    {
        return m_combatItemLevel;
    }

    public int CombatItemCarryLevel()
    {
        return m_combatItemCarryLevel;
    }

    public int CombatItemCarryCount()
    {
        return m_combatItemCarryCount;
    }

    public int LiveTimeUsedCombatItemCount()
    {
        return m_liveTimeUsedCombatItem;
    }

    /// <summary>
    /// Refuses when no items are carried. On success both the carried count and the lifetime used
    /// count are saved at once.
    /// </summary>
    public bool UseCombatItem()
    {
        if (m_combatItemCarryCount > 0)
        {
            m_combatItemCarryCount--;
            m_liveTimeUsedCombatItem++;   // for achievement recording
            SaveCombatItemCarryCount();
            SaveLiveTimeUsedCombatItem();
            return true;
        }

        return false;
    }

    /// <summary>
    /// "4_2_1" sets chapter 4, section 2, view 1, and parts beyond the third are ignored. An empty
    /// string, fewer than three parts or any non-integer part resets all three to 0, 1, 0. TryParse
    /// writes the fields directly, so a half-parsed value is overwritten by the reset.
    /// </summary>
    private void ParseNormalProgressString(string progressStr)
    {
        if (!string.IsNullOrEmpty(progressStr))
        {
            string[] subStrings = progressStr.Split('_');

            if (subStrings.Length >= 3)
            {
                // Success leaves nothing to do, because the out arguments have already stored the
                // parsed numbers in the fields.
                if (Int32.TryParse(subStrings[0], out m_chapterProgress) && Int32.TryParse(subStrings[1], out m_sectionProgress) && Int32.TryParse(subStrings[2], out m_viewProgress))
                {
                }
                else
                {
                    LoadDefaultNormalProgressNum();
                }
            }
            else
            {
                LoadDefaultNormalProgressNum();
            }
        }
        else
        {
            LoadDefaultNormalProgressNum();
        }
    }

    private void LoadDefaultNormalProgressNum()
    {
        m_chapterProgress = 0;
        m_sectionProgress = 1;
        m_viewProgress = 0;
    }

    /// <summary>
    /// Same parsing rules as ParseNormalProgressString for the advance fields. Here the fallback is
    /// chapter 1, section 1, view 0.
    /// </summary>
    private void ParseAdvanceProgressString(string progressStr)
    {
        if (!string.IsNullOrEmpty(progressStr))
        {
            string[] subStrings = progressStr.Split('_');

            if (subStrings.Length >= 3)
            {
                if (Int32.TryParse(subStrings[0], out m_advanceChapterProgress) && Int32.TryParse(subStrings[1], out m_advanceSectionProgress) && Int32.TryParse(subStrings[2], out m_advanceViewProgress))
                {
                }
                else
                {
                    LoadDefaultAdvanceProgressNum();
                }
            }
            else
            {
                LoadDefaultAdvanceProgressNum();
            }
        }
        else
        {
            LoadDefaultAdvanceProgressNum();
        }
    }

    private void LoadDefaultAdvanceProgressNum()
    {
        m_advanceChapterProgress = 1;
        m_advanceSectionProgress = 1;
        m_advanceViewProgress = 0;
    }

    /// <summary>
    /// Sets every sub-line to section 1 and not viewed, matching the defaults Load uses for missing
    /// keys.
    /// </summary>
    private void LoadDefaultNormalSubLineProgress()
    {
        for (int i = 0; i < m_subLineProgress.Length; i++)
        {
            m_subLineProgress[i] = 1;
        }
        for (int i = 0; i < m_subLineViewProgress.Length; i++)
        {
            m_subLineViewProgress[i] = 0;
        }
    }

    /// <summary>
    /// Same reset for the advance sub-line arrays.
    /// </summary>
    private void LoadDefaultAdvanceSubLineProgress()
    {
        for (int i = 0; i < m_advanceSubLineProgress.Length; i++)
        {
            m_advanceSubLineProgress[i] = 1;
        }
        for (int i = 0; i < m_advanceSubLineViewProgress.Length; i++)
        {
            m_advanceSubLineViewProgress[i] = 0;
        }
    }

    /// <summary>
    /// Clears all 64 tutorial flags; the next save packs them as two zero ints.
    /// </summary>
    private void LoadDefaultTutorialProgress()
    {
        for (int i = 0; i < m_tutorialFlags.Length; i++)
        {
            m_tutorialFlags[i] = false;
        }
    }

    private void LoadDefaultAchievementEarned()
    {
        for (int i = 0; i < m_earnedAchievement.Length; i++)
        {
            m_earnedAchievement[i] = false;
        }
    }

    private void LoadDefaultAchievementShared()
    {
        for (int i = 0; i < m_sharedAchievement.Length; i++)
        {
            m_sharedAchievement[i] = false;
        }
    }

    private void LoadDefaultAchievementRewarded()
    {
        for (int i = 0; i < m_rewardedAchievement.Length; i++)
        {
            m_rewardedAchievement[i] = false;
        }
    }

    /// <summary>
    /// Reverses SaveTutorialProgress: bit i of the first int sets flag i, and bit i−32 of the
    /// second sets flags 32 to 63. For example, 5 and 2 turn on flags 0, 2 and 33.
    /// </summary>
    private void MagicInitTutorialProgress(int progressInt, int progressInt1)
    {
        for (int i = 0; i < m_tutorialFlags.Length; i++)
        {
            if (i < 32)
            {
                m_tutorialFlags[i] = ((progressInt & (1 << i)) == 0 ? false : true);
            }
            else
            {
                m_tutorialFlags[i] = ((progressInt1 & (1 << (i - 32))) == 0 ? false : true);
            }
        }
    }

    /// <summary>
    /// Same unpacking for earned achievements from their two stored ints.
    /// </summary>
    private void MagicInitAchievementEarned(int achievementEarned, int achievementEarned1)
    {
        for (int i = 0; i < m_earnedAchievement.Length; i++)
        {
            if (i < 32)
            {
                m_earnedAchievement[i] = ((achievementEarned & (1 << i)) == 0 ? false : true);
            }
            else
            {
                m_earnedAchievement[i] = ((achievementEarned1 & (1 << (i - 32))) == 0 ? false : true);
            }
        }
    }

    /// <summary>
    /// Same unpacking for shared achievements.
    /// </summary>
    private void MagicInitAchievementShared(int achievementShared, int achievementShared1)
    {
        for (int i = 0; i < m_sharedAchievement.Length; i++)
        {
            if (i < 32)
            {
                m_sharedAchievement[i] = ((achievementShared & (1 << i)) == 0 ? false : true);
            }
            else
            {
                m_sharedAchievement[i] = ((achievementShared1 & (1 << (i - 32))) == 0 ? false : true);
            }
        }
    }

    /// <summary>
    /// Same unpacking for reward-claimed achievements.
    /// </summary>
    private void MagicInitAchievementRewarded(int achievementRewarded, int achievementRewarded1)
    {
        for (int i = 0; i < m_rewardedAchievement.Length; i++)
        {
            if (i < 32)
            {
                m_rewardedAchievement[i] = ((achievementRewarded & (1 << i)) == 0 ? false : true);
            }
            else
            {
                m_rewardedAchievement[i] = ((achievementRewarded1 & (1 << (i - 32))) == 0 ? false : true);
            }
        }
    }

    /// <summary>
    /// Returns −1 when the count is already above STORAGE_CAPACITY or the ID is null or empty.
    /// Otherwise it appends at index Count, writes all storage and returns that index. With 3 items
    /// stored, the new one gets index 3 and key prefix + "storage3_".
    /// </summary>
    public int AddEquipmentToStorage(string eqID, string additionID)
    {
        if (m_storage.Count > STORAGE_CAPACITY)
        {
            return -1;
        }
        else if (!string.IsNullOrEmpty(eqID))
        {
            int index = m_storage.Count;
            m_storage.Add(new SaveEquipment(m_savePrefix + m_kwStorage + index.ToString() + "_", eqID, additionID));
            SaveStorage();
            return index;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Same delete, remove, re-key and rewrite sequence as RemoveCharacterAtIndex, so later items
    /// shift down one index and stored keys stay contiguous. An out-of-range index logs a warning
    /// and returns false.
    /// </summary>
    public bool DeleteEquipmentFromStorage(int index)
    {
        if (index >= 0 && index < m_storage.Count)
        {
            foreach (SaveEquipment item in m_storage)
            {
                item.Delete();
            }

            m_storage.RemoveAt(index);
            for (int i = 0; i < m_storage.Count; i++)
            {
                m_storage[i].SetPrefix(m_savePrefix + m_kwStorage + i.ToString() + "_");
            }
            SaveStorage();

            return true;
        }

        Debug.LogWarning("Failed to remove equipment at index: " + index.ToString());
        return false;
    }

    /// <summary>
    /// Deletes each entry's stored keys, clears the list and flushes, leaving no "_eqID" key for
    /// Load to find at index 0.
    /// </summary>
    public void EmptyStorage()
    {
        foreach (SaveEquipment item in m_storage)
        {
            item.Delete();
        }
        m_storage.Clear();
        SaveStorage();
    }

    /// <summary>
    /// The value is added as given, so a negative argument lowers cash. The result is saved at
    /// once.
    /// </summary>
    public void AddCash(int value)
    {
        m_cash += value;
        SaveCash();
    }

    /// <summary>
    /// For example, with cash 100, SubCash(150) returns false and leaves cash unchanged, while
    /// SubCash(100) leaves 0 and saves.
    /// </summary>
    public bool SubCash(int value)
    {
        if (m_cash >= value)
        {
            m_cash -= value;
            SaveCash();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Current cash.
    /// </summary>
    /// <returns></returns>
    public int Cash()
    {
        return m_cash;
    }

    /// <summary>
    /// Use it to record the live-time purchased cash.
    /// </summary>
    /// <param name="value"></param>
    public void AddLiveTimeGainCash(int value)
    {
        // SaveCash writes current cash too, so both values are flushed together.
        m_liveTimeGainCash += value;
        SaveCash();
    }

    public int LiveTimeGainCash()
    {
        return  m_liveTimeGainCash;
    }

    /// <summary>
    /// Adds one to what GameDef.CurrentLevelByExp returns for each character's experience and keeps
    /// the maximum. An empty roster gives 0.
    /// </summary>
    public int HighestCharacterLevel()
    {
        int highest = 0;

        for (int i = 0; i < m_characterList.Count; i++)
        {
            int level = GameDef.CurrentLevelByExp(m_characterList[i].m_experience) + 1;
            if (level > highest)
            {
                highest = level;
            }
        }

        return highest;
    }

    /// <summary>
    /// Builds an Armor, Weapon or Trinket for each storage entry whose equipment data has the
    /// requested type. Each item is given its storage index i, which ties it back to a slot that
    /// DeleteEquipmentFromStorage accepts. Entries whose equipment or addition ID has no data are
    /// logged and left out.
    /// </summary>
    public List<Equipment> ExtractEQListFrom(Equipment.EquipmentType filterType)
    {
        List<Equipment> results = new List<Equipment>();

        for (int i = 0; i < m_storage.Count; i++)
        {
            EquipmentData targetEqData = Hermes.GetEquipmentData(m_storage[i].m_equipmentID);
            if (targetEqData != null)
            {
                if (targetEqData.m_eqType == filterType)
                {
                    if (!string.IsNullOrEmpty(m_storage[i].m_additionID))
                    {
                        AdditionData targetAdditionData = Hermes.GetAdditionData(m_storage[i].m_additionID);
                        if (targetAdditionData != null)
                        {
                            switch (targetEqData.m_eqType)
                            {
                                case Equipment.EquipmentType.Armor:
                                    // The casts rely on the equipment and addition data objects
                                    // being of the subclass that matches m_eqType.
                                    results.Add(new Armor((ArmorData)targetEqData, (ArmorAdditionData)targetAdditionData, i));
                                    break;
                                case Equipment.EquipmentType.Weapon:
                                    results.Add(new Weapon((WeaponData)targetEqData, (WeaponAdditionData)targetAdditionData, i));
                                    break;
                                case Equipment.EquipmentType.Trinket:
                                    results.Add(new Trinket((TrinketData)targetEqData, (TrinketAdditionData)targetAdditionData, i));
                                    break;
                            }
                        }
                        else
                        {
                            // The base equipment exists here, but the whole entry is still left
                            // out of the result.
                            Console.Out("[Error]: Addition id not exist. Plz check it: " + m_storage[i].m_additionID);
                        }
                    }
                    else
                    {
                        // An entry with no addition ID gets a null addition object.
                        switch (targetEqData.m_eqType)
                        {
                            case Equipment.EquipmentType.Armor:
                                results.Add(new Armor((ArmorData)targetEqData, null, i));
                                break;
                            case Equipment.EquipmentType.Weapon:
                                results.Add(new Weapon((WeaponData)targetEqData, null, i));
                                break;
                            case Equipment.EquipmentType.Trinket:
                                results.Add(new Trinket((TrinketData)targetEqData, null, i));
                                break;
                        }
                    }
                }
                else
                {
                    //do nothing
                }
            }
            else
            {
                Console.Out("[Error]: Eq id not exist. Plz check it: " + m_storage[i].m_equipmentID);
            }
        }

        return results;
    }

    /// <summary>
    /// Counts enabled formation types among the 12 flags, so the result ranges from 0 to 12.
    /// </summary>
    public int FormationUnlockCount()
    {
        int result = 0;

        for (int i = 0; i < m_formationTypeEnable.Length; i++)
        {
            if (m_formationTypeEnable[i])
            {
                result++;
            }
        }

        return result;
    }

    /// <summary>
    /// Takes every character out of the formation in memory only; a save is needed to persist it.
    /// </summary>
    public void ClearFormation()
    {
        foreach (SaveCharacter character in m_characterList)
        {
            character.m_arenaFormationPos = -1;
            character.m_arenaPartyOrder = -1;
        }
    }

    /// <summary>
    /// Returns the first character with an exact ID match, or null when none matches.
    /// </summary>
    public SaveCharacter GetSaveCharacter(string ID)
    {
        foreach (SaveCharacter unit in m_characterList)
        {
            if (unit.m_unitID == ID)
            {
                return unit;
            }
        }

        return null;
    }

    /// <summary>
    /// Stops at 10,000,000 and does not save.
    /// </summary>
    public void IncrementCount()
    {
        if (m_killCount < 10000000)
        {
            ++m_killCount;
        }
    }

    public int KillCount()
    {
        return m_killCount;
    }

    /// <summary>
    /// Changes memory only; SaveUsingLanguage writes it.
    /// </summary>
    public void SetUsingLanguage(GameDef.Language lang)
    {
        m_usingLanguage = (int)lang;
    }

    public int UsingLanguage()
    {
        return m_usingLanguage;
    }

    /// <summary>
    /// Stops at 10,000 and does not save.
    /// </summary>
    public void IncrementFBShareCount()
    {
        if (m_fbShareCount < 10000)
        {
            ++m_fbShareCount;
        }
    }

    public int FBShareCount()
    {
        return m_fbShareCount;
    }

    /// <summary>
    /// Uses each character's own Level(), unlike HighestCharacterLevel, which derives the level
    /// from experience. An empty roster gives 0.
    /// </summary>
    public int MaxCharacterLevel()
    {
        int result = 0;

        foreach (SaveCharacter character in m_characterList)
        {
            int curLv = character.Level();

            if (curLv > result)
            {
                result = curLv;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns true as soon as any character reports an unspent skill level above 0.
    /// </summary>
    public bool HasUnspentSkillLevel()
    {
        foreach (SaveCharacter character in m_characterList)
        {
            if (character.UnspentSkillLevel() > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sets the flag and writes it through SaveStoryLevelsPurchased at once.
    /// </summary>
    public void SetStoryLevelsPurchased()
    {
        m_storyLevelsPurchased = true;
        SaveStoryLevelsPurchased();
    }

    public bool IsStoryLevelsPurchased()
    {
        return m_storyLevelsPurchased;
    }

    /// <summary>
    /// Sets the flag and writes it at once through SaveAdvanceLevelsPurchased.
    /// </summary>
    public void SetAdvanceLevelsPurchased()
    {
        m_advanceLevelsPurchased = true;
        SaveAdvanceLevelsPurchased();
    }

    public bool IsAdvanceLevelsPurchased()
    {
        return m_advanceLevelsPurchased;
    }

    /// <summary>
    /// Clears the story purchase and writes it at once.
    /// </summary>
    public void UnPurchaseStoryLevels()
    {
        m_storyLevelsPurchased = false;
        SaveStoryLevelsPurchased();
    }

    /// <summary>
    /// On the main line, true when chapter and section equal the stored progress. On a sub-line,
    /// chapterNum is the SubLineType index, checked only against SubLineD (3) at the top. For
    /// example, with sub-line B at section 3, asking for chapter 1, section 3 returns true.
    /// </summary>
    public bool IsNewestNormalProgress(ChapterCollection.LineType lineType, int chapterNum, int sectionNum)
    {
        bool isNewest = false;

        if (lineType == ChapterCollection.LineType.Main)
        {
            if (m_chapterProgress == chapterNum && m_sectionProgress == sectionNum)
            {
                isNewest = true;
            }
        }
        else
        {
            // sub lines
            if (chapterNum <= (int)SubLineType.SubLineD && m_subLineProgress[chapterNum] == sectionNum)
            {
                isNewest = true;
            }
        }

        return isNewest;
    }

    /// <summary>
    /// Same test as IsNewestNormalProgress, against the advance progress fields and the advance
    /// sub-line array.
    /// </summary>
    public bool IsNewestAdvanceProgress(ChapterCollection.LineType lineType, int chapterNum, int sectionNum)
    {
        bool isNewest = false;

        if (lineType == ChapterCollection.LineType.Main)
        {
            if (m_advanceChapterProgress == chapterNum && m_advanceSectionProgress == sectionNum)
            {
                isNewest = true;
            }
        }
        else
        {
            // sub lines
            if (chapterNum <= (int)SubLineType.SubLineD && m_advanceSubLineProgress[chapterNum] == sectionNum)
            {
                isNewest = true;
            }
        }

        return isNewest;
    }

    /// <summary>
    /// On the main line chapterNum is ignored and the single view flag is returned. On a sub-line,
    /// an index at or beyond the array length returns false.
    /// </summary>
    public bool IsNormalProgressViewed(ChapterCollection.LineType lineType, int chapterNum)
    {
        if (lineType == ChapterCollection.LineType.Main)
        {
            return (m_viewProgress == 0 ? false : true);
        }
        else
        {
            if (chapterNum < m_subLineViewProgress.Length)
            {
                return (m_subLineViewProgress[chapterNum] == 0 ? false : true);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// True when any achievement is earned but not yet marked rewarded. Indices past the rewarded
    /// array's length are skipped.
    /// </summary>
    public bool HasRewardNotClaimed()
    {
        for (int i = 0; i < m_earnedAchievement.Length; i++)
        {
            if (i < m_rewardedAchievement.Length)
            {
                if (m_earnedAchievement[i] && !m_rewardedAchievement[i])
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True once the normal chapter progress reaches 8.
    /// </summary>
    public bool HasCompleteNormalMainline()
    {
        if (m_chapterProgress >= 8)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True once sub-line A's progress is above 5, i.e. 6 or more. The three methods that follow
    /// apply the same threshold to sub-lines B, C and D.
    /// </summary>
    public bool HasCompleteSublineChapterA()
    {
        if (m_subLineProgress[(int)SubLineType.SubLineA] > 5)
        {
            return true;
        }

        return false;
    }

    public bool HasCompleteSublineChapterB()
    {
        if (m_subLineProgress[(int)SubLineType.SubLineB] > 5)
        {
            return true;
        }

        return false;
    }

    public bool HasCompleteSublineChapterC()
    {
        if (m_subLineProgress[(int)SubLineType.SubLineC] > 5)
        {
            return true;
        }

        return false;
    }

    public bool HasCompleteSublineChapterD()
    {
        if (m_subLineProgress[(int)SubLineType.SubLineD] > 5)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hands the result to the matching SaveRecord's ApplyRecord and returns its answer. A chapter
    /// or section at or above the grid size is logged through Console.Out and returns false.
    /// </summary>
    public bool ApplyRecord(ChapterCollection.LineType lineType, int chapter, int section, int recordTime, int manualUnitCount, int standardTime)
    {
        if (lineType == ChapterCollection.LineType.Main)
        {
            if (chapter < m_mainLineRecords.Count && section < m_mainLineRecords[chapter].Count)
            {
                return m_mainLineRecords[chapter][section].ApplyRecord(recordTime, manualUnitCount, standardTime);
            }
            else
            {
                Console.Out("Oops! Wrong record chapter/section: " + chapter.ToString() + "/" + section.ToString());
            }
        }
        else
        {
            if (chapter < m_subLineRecords.Count && section < m_subLineRecords[chapter].Count)
            {
                return m_subLineRecords[chapter][section].ApplyRecord(recordTime, manualUnitCount, standardTime);
            }
            else
            {
                Console.Out("Oops! Wrong record chapter/section: " + chapter.ToString() + "/" + section.ToString());
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the stored record object itself, not a copy, so changes to it act on the grid.
    /// Out-of-range indices log an error and return null, which callers must handle.
    /// </summary>
    public SaveRecord GetRecord(ChapterCollection.LineType lineType, int chapter, int section)
    {
        if (lineType == ChapterCollection.LineType.Main)
        {
            if (chapter < m_mainLineRecords.Count && section < m_mainLineRecords[chapter].Count)
            {
                return m_mainLineRecords[chapter][section];
            }
            else
            {
                Debug.LogError("Oops! Wrong record chapter/section: " + chapter.ToString() + "/" + section.ToString());
            }
        }
        else
        {
            if (chapter < m_subLineRecords.Count && section < m_subLineRecords[chapter].Count)
            {
                return m_subLineRecords[chapter][section];
            }
            else
            {
                Debug.LogError("Oops! Wrong record chapter/section: " + chapter.ToString() + "/" + section.ToString());
            }
        }

        return null;
    }

    /// <summary>
    /// Replaces the roster with twelve fixed characters, 001 to 012, all at
    /// RequireTotalExpForLevel(1) with tech and spell level 1. Every AddCharacter call rewrites the
    /// whole roster, and no duplicates arise because the list was emptied first.
    /// </summary>
    public void SetLv2TestCharacters()
    {
        RemoveAllCharacters();
        // Arguments are unit ID, experience, tech level, spell level, arena position, party order,
        // tactics, then weapon, armor and trinket IDs. Units 001, 002, 004 and 007 sit at
        // positions 10, 1, 3 and 5 with orders 1, 0, 2 and 3; the rest are outside the formation
        // with −1.
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, 10, 1, 0, "0100501", "0100301", string.Empty);
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, 1, 0, 0, "0100401", "0100101", string.Empty);
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, -1, -1, 0, "0100501", "0100201", string.Empty);
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, 3, 2, 0, "0100601", "0100301", string.Empty);
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, -1, -1, 0, "0100401", "0100101", string.Empty);
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, -1, -1, 0, "0100501", "0100101", string.Empty);
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, 5, 3, 0, "0100401", "0100201", string.Empty);
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, -1, -1, 0, "0100601", "0100301", string.Empty);
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, -1, -1, 0, "0100501", "0100201", string.Empty);
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, -1, -1, 0, "0100601", "0100101", string.Empty);
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, -1, -1, 0, "0100601", "0100301", string.Empty);
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(1), 1, 1, -1, -1, 0, "0100401", "0100201", string.Empty);
    }

    /// <summary>
    /// Same twelve units and formation as SetLv2TestCharacters, with RequireTotalExpForLevel(5),
    /// tech level 2, spell level 1 and different equipment IDs.
    /// </summary>
    public void SetLv6TestCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, 10, 1, 0, "0100502", "0100302", string.Empty);
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, 1, 0, 0, "0100402", "0100102", string.Empty);
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, -1, -1, 0, "0100502", "0100202", string.Empty);
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, 3, 2, 0, "0100602", "0100302", string.Empty);
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, -1, -1, 0, "0100402", "0100102", string.Empty);
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, -1, -1, 0, "0100502", "0100102", string.Empty);
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, 5, 3, 0, "0100402", "0100202", string.Empty);
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, -1, -1, 0, "0100602", "0100302", string.Empty);
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, -1, -1, 0, "0100502", "0100202", string.Empty);
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, -1, -1, 0, "0100602", "0100102", string.Empty);
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, -1, -1, 0, "0100602", "0100302", string.Empty);
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(5), 2, 1, -1, -1, 0, "0100402", "0100202", string.Empty);
    }

    /// <summary>
    /// Same layout with RequireTotalExpForLevel(10), tech level 3 and spell level 2.
    /// </summary>
    public void SetLv11TestCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, 10, 1, 0, "0100503", "0100303", string.Empty);
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, 1, 0, 0, "0100403", "0100103", string.Empty);
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, -1, -1, 0, "0100503", "0100203", string.Empty);
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, 3, 2, 0, "0100603", "0100303", string.Empty);
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, -1, -1, 0, "0100403", "0100103", string.Empty);
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, -1, -1, 0, "0100503", "0100103", string.Empty);
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, 5, 3, 0, "0100403", "0100203", string.Empty);
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, -1, -1, 0, "0100603", "0100303", string.Empty);
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, -1, -1, 0, "0100503", "0100203", string.Empty);
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, -1, -1, 0, "0100603", "0100103", string.Empty);
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, -1, -1, 0, "0100603", "0100303", string.Empty);
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(10), 3, 2, -1, -1, 0, "0100403", "0100203", string.Empty);
    }

    /// <summary>
    /// Same layout with RequireTotalExpForLevel(14), tech level 4 and spell level 3.
    /// </summary>
    public void SetLv15TestCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, 10, 1, 0, "0100504", "0100304", string.Empty);
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, 1, 0, 0, "0100404", "0100104", string.Empty);
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, -1, -1, 0, "0100504", "0100204", string.Empty);
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, 3, 2, 0, "0100604", "0100304", string.Empty);
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, -1, -1, 0, "0100404", "0100104", string.Empty);
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, -1, -1, 0, "0100504", "0100104", string.Empty);
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, 5, 3, 0, "0100404", "0100204", string.Empty);
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, -1, -1, 0, "0100604", "0100304", string.Empty);
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, -1, -1, 0, "0100504", "0100204", string.Empty);
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, -1, -1, 0, "0100604", "0100104", string.Empty);
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, -1, -1, 0, "0100604", "0100304", string.Empty);
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(14), 4, 3, -1, -1, 0, "0100404", "0100204", string.Empty);
    }

    /// <summary>
    /// Same layout with RequireTotalExpForLevel(19), tech level 4 and spell level 4.
    /// </summary>
    public void SetLv20TestCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, 10, 1, 0, "0100505", "0100305", string.Empty);
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, 1, 0, 0, "0100405", "0100105", string.Empty);
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, -1, -1, 0, "0100505", "0100205", string.Empty);
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, 3, 2, 0, "0100605", "0100305", string.Empty);
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, -1, -1, 0, "0100405", "0100105", string.Empty);
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, -1, -1, 0, "0100505", "0100105", string.Empty);
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, 5, 3, 0, "0100405", "0100205", string.Empty);
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, -1, -1, 0, "0100605", "0100305", string.Empty);
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, -1, -1, 0, "0100505", "0100205", string.Empty);
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, -1, -1, 0, "0100605", "0100105", string.Empty);
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, -1, -1, 0, "0100605", "0100305", string.Empty);
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(19), 4, 4, -1, -1, 0, "0100405", "0100205", string.Empty);
    }

    /// <summary>
    /// Same layout with RequireTotalExpForLevel(24), tech level 5 and spell level 5.
    /// </summary>
    public void SetLv25TestCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, 10, 1, 0, "0100506", "0100306", string.Empty);
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, 1, 0, 0, "0100406", "0100106", string.Empty);
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, -1, -1, 0, "0100506", "0100206", string.Empty);
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, 3, 2, 0, "0100606", "0100306", string.Empty);
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, -1, -1, 0, "0100406", "0100106", string.Empty);
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, -1, -1, 0, "0100506", "0100106", string.Empty);
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, 5, 3, 0, "0100406", "0100206", string.Empty);
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, -1, -1, 0, "0100606", "0100306", string.Empty);
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, -1, -1, 0, "0100506", "0100206", string.Empty);
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, -1, -1, 0, "0100606", "0100106", string.Empty);
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, -1, -1, 0, "0100606", "0100306", string.Empty);
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(24), 5, 5, -1, -1, 0, "0100406", "0100206", string.Empty);
    }

    /// <summary>
    /// Same layout with RequireTotalExpForLevel(27), tech level 6 and spell level 5.
    /// </summary>
    public void SetLv28TestCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, 10, 1, 0, "0100506", "0100306", string.Empty);
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, 1, 0, 0, "0100406", "0100106", string.Empty);
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, -1, -1, 0, "0100506", "0100206", string.Empty);
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, 3, 2, 0, "0100606", "0100306", string.Empty);
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, -1, -1, 0, "0100406", "0100106", string.Empty);
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, -1, -1, 0, "0100506", "0100106", string.Empty);
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, 5, 3, 0, "0100406", "0100206", string.Empty);
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, -1, -1, 0, "0100606", "0100306", string.Empty);
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, -1, -1, 0, "0100506", "0100206", string.Empty);
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, -1, -1, 0, "0100606", "0100106", string.Empty);
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, -1, -1, 0, "0100606", "0100306", string.Empty);
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(27), 6, 5, -1, -1, 0, "0100406", "0100206", string.Empty);
    }

    /// <summary>
    /// Same layout with RequireTotalExpForLevel(29), tech level 6 and spell level 5.
    /// </summary>
    public void SetLv30TestCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, 10, 1, 0, "0100507", "0100307", string.Empty);
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, 1, 0, 0, "0100407", "0100107", string.Empty);
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, -1, -1, 0, "0100507", "0100207", string.Empty);
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, 3, 2, 0, "0100607", "0100307", string.Empty);
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, -1, -1, 0, "0100407", "0100107", string.Empty);
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, -1, -1, 0, "0100507", "0100107", string.Empty);
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, 5, 3, 0, "0100407", "0100207", string.Empty);
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, -1, -1, 0, "0100607", "0100307", string.Empty);
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, -1, -1, 0, "0100507", "0100207", string.Empty);
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, -1, -1, 0, "0100607", "0100107", string.Empty);
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, -1, -1, 0, "0100607", "0100307", string.Empty);
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(29), 6, 5, -1, -1, 0, "0100407", "0100207", string.Empty);
    }

    /// <summary>
    /// Uses the thirteen-argument AddCharacter, so each of weapon, armor and trinket is followed by
    /// an addition ID. Every unit has RequireTotalExpForLevel(30), and the formation layout is
    /// unchanged.
    /// </summary>
    public void SetLv30EpicCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 10, 1, 0, "0100507", "01123603", "0100307", "01113601", "0100807", "01133603");
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 1, 0, 0, "0100407", "01123602", "0100107", "01113601", "0100707", "01133601");
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01123602", "0100207", "01113601", "0100707", "01133601");
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 3, 2, 0, "0100607", "01123603", "0100307", "01113602", "0100907", "01133601");
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01123603", "0100107", "01113601", "0100707", "01133601");
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01123602", "0100107", "01113603", "0100807", "01133603");
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 5, 3, 0, "0100407", "01123603", "0100207", "01113603", "0100807", "01133603");
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01123602", "0100307", "01113603", "0100907", "01133602");
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01123601", "0100207", "01113602", "0100707", "01133602");
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01123601", "0100107", "01113602", "0100907", "01133602");
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01123601", "0100307", "01113602", "0100907", "01133602");
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01123603", "0100207", "01113603", "0100807", "01133603");
    }

    /// <summary>
    /// Same thirteen-argument layout as SetLv30EpicCharacters, with a different set of addition
    /// IDs.
    /// </summary>
    public void SetLv30EpicLegendCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 10, 1, 0, "0100507", "01123603", "0100307", "01113601", "0100807", "01134601");
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 1, 0, 0, "0100407", "01123602", "0100107", "01113601", "0100707", "01134602");
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01123602", "0100207", "01113601", "0100707", "01134601");
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 3, 2, 0, "0100607", "01123603", "0100307", "01113602", "0100907", "01134602");
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01123603", "0100107", "01113601", "0100707", "01134601");
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01123602", "0100107", "01113603", "0100807", "01134602");
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 5, 3, 0, "0100407", "01123603", "0100207", "01114601", "0100807", "01134601");
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01123602", "0100307", "01114602", "0100907", "01134602");
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01123601", "0100207", "01114602", "0100707", "01134601");
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01123601", "0100107", "01114601", "0100907", "01134602");
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01123601", "0100307", "01114602", "0100907", "01134601");
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01123603", "0100207", "01114601", "0100807", "01134602");
    }

    /// <summary>
    /// Same thirteen-argument layout with another set of addition IDs.
    /// </summary>
    public void SetLv30LegendCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 10, 1, 0, "0100507", "01124601", "0100307", "01114601", "0100807", "01134601");
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 1, 0, 0, "0100407", "01124602", "0100107", "01114602", "0100707", "01134602");
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01124601", "0100207", "01114601", "0100707", "01134601");
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 3, 2, 0, "0100607", "01124601", "0100307", "01114602", "0100907", "01134602");
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01124601", "0100107", "01114602", "0100707", "01134601");
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01124601", "0100107", "01114601", "0100807", "01134602");
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 5, 3, 0, "0100407", "01124601", "0100207", "01114601", "0100807", "01134601");
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01124602", "0100307", "01114602", "0100907", "01134602");
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01124602", "0100207", "01114602", "0100707", "01134601");
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01124602", "0100107", "01114601", "0100907", "01134602");
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01124602", "0100307", "01114602", "0100907", "01134601");
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01124602", "0100207", "01114601", "0100807", "01134602");
    }

    /// <summary>
    /// Same thirteen-argument layout; the trinket addition IDs here are longer strings than in the
    /// sets above.
    /// </summary>
    public void SetLv30LegendUniqueCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 10, 1, 0, "0100507", "01124601", "0100307", "01114601", "0100807", "01008070101");
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 1, 0, 0, "0100407", "01124602", "0100107", "01114602", "0100707", "01007070101");
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01124601", "0100207", "01114601", "0100707", "01007070102");
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 3, 2, 0, "0100607", "01124601", "0100307", "01114602", "0100907", "01009070101");
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01124601", "0100107", "01114602", "0100707", "01007070103");
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01124601", "0100107", "01114601", "0100807", "01008070102");
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 5, 3, 0, "0100407", "01124601", "0100207", "01114601", "0100807", "01008070103");
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01124602", "0100307", "01114602", "0100907", "01009070102");
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01124602", "0100207", "01114602", "0100707", "01007070104");
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01124602", "0100107", "01114601", "0100907", "01009070103");
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01124602", "0100307", "01114602", "0100907", "01009070104");
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01124602", "0100207", "01114601", "0100807", "01008070104");
    }

    /// <summary>
    /// Same thirteen-argument layout, with the longer addition ID form in all three slots.
    /// </summary>
    public void SetLv30UniqueCharacters()
    {
        RemoveAllCharacters();
        AddCharacter("001", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 10, 1, 0, "0100507", "01005070101", "0100307", "01003070101", "0100807", "01008070101");
        AddCharacter("002", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 1, 0, 0, "0100407", "01004070101", "0100107", "01001070101", "0100707", "01007070101");
        AddCharacter("003", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01005070102", "0100207", "01002070101", "0100707", "01007070102");
        AddCharacter("004", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 3, 2, 0, "0100607", "01006070101", "0100307", "01003070102", "0100907", "01009070101");
        AddCharacter("005", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01004070102", "0100107", "01001070102", "0100707", "01007070103");
        AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01005070103", "0100107", "01001070103", "0100807", "01008070102");
        AddCharacter("007", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, 5, 3, 0, "0100407", "01004070103", "0100207", "01002070102", "0100807", "01008070103");
        AddCharacter("008", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01006070102", "0100307", "01003070103", "0100907", "01009070102");
        AddCharacter("009", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100507", "01005070104", "0100207", "01002070103", "0100707", "01007070104");
        AddCharacter("010", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01006070103", "0100107", "01001070104", "0100907", "01009070103");
        AddCharacter("011", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100607", "01006070104", "0100307", "01003070104", "0100907", "01009070104");
        AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(30), 6, 5, -1, -1, 0, "0100407", "01004070104", "0100207", "01002070104", "0100807", "01008070104");
    }

    /// <summary>
    /// Values 0 to 3 index the four-element sub-line arrays and the four chapters of the sub-line
    /// record grid. The IsNewest checks use SubLineD as their upper bound.
    /// </summary>
    public enum SubLineType
    {
        SubLineA = 0,
        SubLineB,
        SubLineC,
        SubLineD,
    }
}
