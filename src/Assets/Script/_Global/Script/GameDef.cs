using UnityEngine;

public static class GameDef
{
    // Same order as Hermes.LOCALIZATION_DIR
    public enum Language
    {
        cht,
        chs,
        en,
        jpn,
    }

    // Same order as UnitDefine.UnitTacticType, kept in SaveCharacter.m_tactics
    public enum CharacterTacticsType
    {
        Auto,
        SemiAuto,
        Manual,
    }

    public static Language UsingLanguage
    {
        get { return (Language)SLWiz.GetSave().UsingLanguage(); }
    }

    #region Fonts
    private static string[] m_fontNames = new string[] { "cht", "chs", "en", "jpn" };
    private static string m_alienFontName = "alien";

    public static Font GetFontByUsingLanguage()
    {
        return Resources.Load(ResourcePath.TrueTypeFontPath + m_fontNames[(int)UsingLanguage]) as Font;
    }

    public static Font GetAlienFont()
    {
        return Resources.Load(ResourcePath.TrueTypeFontPath + m_alienFontName) as Font;
    }
    #endregion

    #region Experience and level
    // Levels are counted from 0 here (the index of UnitData.m_unitLevelDataList); the player sees level+1.
    public static int MaxLevel = 30;

    // Total experience a character needs to reach the level.
    public static float RequireTotalExpForLevel(int level)
    {
        return 50.0f * level * (level + 1);
    }

    public static int CurrentLevelByExp(int totalExp)
    {
        int level = 0;
        while (level + 1 < MaxLevel && totalExp >= RequireTotalExpForLevel(level + 1))
        {
            level++;
        }
        return level;
    }

    public static float MaxExp()
    {
        return RequireTotalExpForLevel(MaxLevel - 1);
    }

    // Experience a defeated mob of the level gives to the team.
    public static int MobExp(int level)
    {
        return 10 + 5 * level;
    }
    #endregion

    #region Skill
    public static int MaxSkillLevel = 6;

    // Skill levels a character of the level may spend on its two skills (both start at 1).
    public static int TotalSkillLevel(int level)
    {
        return 2 + (level + 1) / 3;
    }

    public static int ResetSkillFee(int level)
    {
        return 100 * (level + 1);
    }
    #endregion

    #region Formation
    public static int FormationLevelMax = 3;
    public static int CurrentFormationMaxLevel = 3;

    // Per formation level
    public static int[] TeamCapacity = new int[] { 3, 4, 5 };
    public static int[] AutoMemberMaxCount = new int[] { 3, 4, 5 };
    public static int[] SemiAutoMemberMaxCount = new int[] { 1, 2, 3 };
    public static int[] ManualMemberMaxCount = new int[] { 1, 2, 2 };
    public static int[] FormationUpgradeFee = new int[] { 1000, 5000, 0 };

    // By how many formation types are already unlocked (at least 1; all 12: nothing left to unlock)
    public static int[] FormationUnlockFee = new int[] { 0, 500, 800, 1200, 1600, 2000, 2500, 3000, 3500, 4000, 5000, 6000, 0 };

    // Usable places of each formation type: 4 columns from the front, 3 rows (top, middle, bottom) each,
    // in the order of Arena's formation slots.
    public static bool[][] FormationSlots = new bool[][]
    {
        new bool[] { true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true,  true  },
        new bool[] { true,  true,  true,  true,  true,  true,  false, false, false, false, false, false },
        new bool[] { false, false, false, false, false, false, true,  true,  true,  true,  true,  true  },
        new bool[] { false, true,  false, true,  false, true,  true,  false, true,  false, true,  false },
        new bool[] { true,  false, true,  false, true,  false, true,  false, true,  false, true,  false },
        new bool[] { true,  true,  false, false, true,  false, false, true,  false, false, true,  false },
        new bool[] { true,  true,  true,  false, true,  false, false, true,  false, false, true,  false },
        new bool[] { true,  false, true,  true,  false, true,  true,  false, true,  true,  false, true  },
        new bool[] { false, true,  false, true,  true,  true,  false, true,  false, true,  true,  true  },
        new bool[] { true,  true,  true,  false, false, false, true,  true,  true,  false, false, false },
        new bool[] { false, false, false, true,  true,  true,  false, false, false, true,  true,  true  },
        new bool[] { true,  false, false, false, true,  false, false, false, true,  true,  true,  true  },
    };
    #endregion

    #region Combat item
    public static int CombatItemRestoreLvMax = 5;
    public static int CombatItemCarryLvMax = 5;

    // Per restore level: the share of lost health and mana that one item gives back
    public static float[] CombatItemRestoreTotalPercent = new float[] { 0.3f, 0.4f, 0.5f, 0.6f, 0.7f };
    public static int[] CombatItemUpgradeRestoreFee = new int[] { 300, 600, 1200, 2400, 0 };

    // Per carry level: how many items the team may carry
    public static int[] CombatItemCarryCount = new int[] { 8, 10, 12, 14, 16 };
    public static int[] CombatItemUpgradeCarryFee = new int[] { 300, 600, 1200, 2400, 0 };

    // Price of one item, by the highest level in the team
    public static int CombatItemSellPrice(int highestCharacterLevel)
    {
        return 10 * highestCharacterLevel;
    }
    #endregion
}
