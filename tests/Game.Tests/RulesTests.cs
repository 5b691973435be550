// Loot, achievement and record rules (DropLootHelper with DropRateDef, AchievementChecker and
// Notify, AchievementHelper with AchievementsDef, RecordHelper).
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    /// <summary>
    /// Every tutorial flag is set and saved so that no tutorial step stands in the way. The chapter
    /// and section are then saved and the Camp scene is opened. The method returns only once the
    /// camp has a pending Invoke of CheckAchievement040, which the tests take as the sign that the
    /// camp has finished starting. The test fails if that takes more than 10 seconds.
    /// </summary>
    static Camp OpenCamp(int chapter, int section)
    {
        SaveTrunk save = SLWiz.GetSave();
        for (int i = 0; i < save.m_tutorialFlags.Length; i++) save.m_tutorialFlags[i] = true;
        save.SaveTutorialProgress();
        save.m_chapterProgress = chapter; save.m_sectionProgress = section;
        save.SaveNormalProgress();
        Open("Camp");
        Camp camp = Find<Camp>();
        Assert.True(RunUntil(() => camp.IsInvoking("CheckAchievement040"), 10f));
        return camp;
    }

    [Fact]
    public void TheCampEarnsChapterAchievementsAndNotifyTellsThem()
    {
        // At chapter 2, section 1, the first three NPC slots hold units 002, 004 and 001, and the
        // fourth slot is empty.
        Camp camp = OpenCamp(2, 1);
        Assert.Equal(new[] { "002", "004", "001" }, camp.m_NPCs.Take(3).Select(n => n.ID()));
        Assert.Equal(string.Empty, camp.m_NPCs[3].ID());
        // Two seconds of play give the camp's achievement check time to run and the notification
        // time to appear.
        Run(2f);

        SaveTrunk save = SLWiz.GetSave();
        // Only the first chapter achievement is earned at this progress. Index 1 stays unearned.
        Assert.True(save.m_earnedAchievement[0]);
        Assert.False(save.m_earnedAchievement[1]);
        // The notification shows the localized "000_title" string in the current language, and the
        // same text is written to the log with the "[Notify] " prefix.
        string title = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Achievement, GameDef.UsingLanguage, "000_title");
        Assert.Equal(title, Find<Notify>().m_label.text);
        Assert.True(Logged("[Notify] " + title));
        // Clearing the cache makes GetSave read the save back from storage, so the unclaimed
        // reward proves that the earned flag was written and not only held in memory.
        SLWiz.ClearCache();
        Assert.True(SLWiz.GetSave().HasRewardNotClaimed());
        Assert.Equal(300, AchievementHelper.GetReward(0));
    }

    [Fact]
    public void EachAchievementRuleReadsTheSave()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_killCount = 100;
        save.AddLiveTimeGainCash(500);
        // This gives the first character the total experience that GameDef requires for level 19.
        save.m_characterList[0].GainExp((int)GameDef.RequireTotalExpForLevel(19));
        save.m_formationLevel = GameDef.FormationLevelMax;
        for (int i = 0; i < save.m_formationTypeEnable.Length; i++) save.m_formationTypeEnable[i] = true;
        save.m_combatItemLevel = GameDef.CombatItemRestoreLvMax;
        // The carry level is left one step below its maximum. Together with the other values, this
        // leaves some achievements in each checked range unearned.
        save.m_combatItemCarryLevel = GameDef.CombatItemCarryLvMax - 1;
        save.m_liveTimeUsedCombatItem = 100;
        save.m_advanceChapterProgress = 8;
        for (int i = 0; i < 4; i++) save.m_advanceSubLineProgress[i] = 6;
        AchievementChecker.CheckAchievement_011To021();
        AchievementChecker.CheckAchievement_022To024();
        AchievementChecker.CheckAchievement_025To028();
        AchievementChecker.CheckAchievement_029To031();
        AchievementChecker.CheckAchievement_032To034();
        AchievementChecker.CheckAchievement_035();
        AchievementChecker.CheckAchievement_036();
        AchievementChecker.CheckAchievement_037To038();

        SLWiz.ClearCache();
        bool[] earned = SLWiz.GetSave().m_earnedAchievement;
        // Enumerable.Range(11, 11) yields the eleven indices 11 through 21. The listed ones
        // follow, so 24, 27, 28, 31, 32, 34, 36 and 38 are expected to stay unearned.
        int[] expected = Enumerable.Range(11, 11).Concat(new[] { 22, 23, 25, 26, 29, 30, 33, 35, 37 }).ToArray();
        Assert.Equal(expected, Enumerable.Range(0, AchievementHelper.AchievementCount).Where(i => earned[i]));
        Assert.True(expected.All(i => AchievementHelper.GetReward(i) > 0 && AchievementHelper.GetPoint(i) > 0));
        // Indices outside 0..AchievementCount-1, at either end, give 0 for both the reward and the
        // point value.
        Assert.Equal(0, AchievementHelper.GetReward(AchievementHelper.AchievementCount));
        Assert.Equal(0, AchievementHelper.GetPoint(-1));
    }

    [Fact]
    public void CoinsAndEquipmentDropByLevel()
    {
        // Seeding Unity's random generator makes every drop below repeat the same way on each run.
        Random.InitState(5);
        DropRateDef rates = ((GameObject)Resources.Load(ResourcePath.SystemDefPrefabPath + ResourcePath.DropRateDefObjectName)).GetComponent<DropRateDef>();
        for (int level = 0; level < GameDef.MaxLevel; level++)
        {
            int coins = DropLootHelper.DecideCoinDropValue(level);
            Assert.InRange(coins, rates.GeneralCoinDropMinValue[level], rates.GeneralCoinDropMaxValue[level]);
        }
        // Level MaxLevel lies one past the last index checked above and gives no coins.
        Assert.Equal(0, DropLootHelper.DecideCoinDropValue(GameDef.MaxLevel));
        Assert.True(DropLootHelper.DecideIfDropCoin());

        for (int i = 0; i < 300; i++)
        {
            // unitLevel cycles from 1 to MaxLevel: i = 0 gives 1, i = MaxLevel - 1 gives MaxLevel,
            // and i = MaxLevel wraps back to 1.
            int unitLevel = 1 + i % GameDef.MaxLevel;
            EquipmentData eq = null;
            AdditionData addition = null;
            Assert.True(DropLootHelper.DecideDropEq(ref eq, ref addition, unitLevel, Equipment.EquipmentQuality.Superior, true, true));
            // A unique addition must come from the equipment's own list of possible unique
            // additions. Any other drop must have the suitable equipment level or the one just
            // below it.
            if (addition.m_quality == Equipment.EquipmentQuality.Unique)
                Assert.Contains(addition.m_ID, eq.m_possibleUniqueAdditionID);
            else
                Assert.InRange(eq.m_eqLevel, DropLootHelper.SuitableEquipmentLevel(unitLevel) - 1, DropLootHelper.SuitableEquipmentLevel(unitLevel));
            Assert.True(addition.m_quality >= Equipment.EquipmentQuality.Superior && addition.m_eqType == eq.m_eqType, eq.m_ID + " " + addition.m_ID);

            // The addition is reset, because the trader call may leave it null, and the check
            // below accepts null.
            addition = null;
            // The trader call cycles through equipment levels 0 to 6 and through the ID strings
            // "01" to "09".
            Assert.True(DropLootHelper.DecideTraderEq(ref eq, ref addition, (Equipment.EquipmentLevel)(i % 7), "0" + (1 + i % 9)));
            Assert.True(addition == null || addition.m_quality <= Equipment.EquipmentQuality.Epic);
        }
        for (int i = 0; i < 10; i++)
        {
            EquipmentData eq = null;
            AdditionData addition = null;
            Assert.True(DropLootHelper.GetRandomSouvenir(ref eq, ref addition));
            Assert.Equal(Equipment.EquipmentQuality.Souvenir, addition.m_quality);
        }
        Assert.NotNull(DropLootHelper.GetNormalWeapon(Equipment.EquipmentLevel.Level30, Weapon.WeaponType.Orb).m_weaponData);
    }

    [Fact]
    public void RecordsScoreAgainstTheStandardClearTime()
    {
        // Worked thresholds: 0 gives rank 0, 999 gives rank 1, 1000 gives rank 2 and 1200 gives
        // rank 3.
        Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { 0, 999, 1000, 1200 }.Select(RecordHelper.CalculateRank));
        Assert.Equal(0, RecordHelper.CalculateScore(0, 1, 100));
        Assert.Equal(500, RecordHelper.CalculateScore(200, 0, 100));
        Assert.Equal(1200, RecordHelper.CalculateScore(100, 2, 100));

        SaveTrunk save = SLWiz.GetSave();
        ChapterCollection chapters = Hermes.GetChapterCollection();
        // Standard clear times are read from main section 7-5 and sub section 3-1, while the
        // records below are applied at indices 7, 4 and 3, 0.
        int standard = chapters.GetSectionData(ChapterCollection.LineType.Main, 7, 5).AdvanceStandardClearTime();
        int subStandard = chapters.GetSectionData(ChapterCollection.LineType.Sub, 3, 1).AdvanceStandardClearTime();
        Assert.True(standard > 0 && subStandard > 0);
        save.ApplyRecord(ChapterCollection.LineType.Main, 7, 4, standard, 1, standard);
        save.ApplyRecord(ChapterCollection.LineType.Sub, 3, 0, subStandard * 2, 0, subStandard);
        // The main record is set at its standard time with 1 and is expected to score 1100. The
        // sub record is set at twice its standard with 0 and is expected to score 500, which
        // matches CalculateScore(200, 0, 100).
        Assert.Equal(1100 + 500, RecordHelper.CalculateScoreSum(save, chapters));
    }
}
