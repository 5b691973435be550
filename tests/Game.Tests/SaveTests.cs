// The save (SaveTrunk through SLWiz, kept in PlayerPrefs) and the rules it rests on.
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    /// <summary>
    /// Dropping the cache makes the next GetSave rebuild the save from PlayerPrefs, so the tests
    /// can tell written data from data that is only held in memory.
    /// </summary>
    static SaveTrunk Reopen()
    {
        SLWiz.ClearCache();
        return SLWiz.GetSave();
    }

    [Fact]
    public void WhatTheGameChangesIsReadBackByAFreshSave()
    {
        SaveTrunk save = SLWiz.GetSave();
        // A fresh save has main progress 0-1, advance progress 1-1 and every sub-line at 1.
        Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { save.m_chapterProgress, save.m_sectionProgress, save.m_advanceChapterProgress, save.m_advanceSectionProgress });
        Assert.Equal(new[] { 1, 1, 1, 1 }, save.m_subLineProgress);
        // A fresh save holds only character 002, wearing weapon 0100401, and a single storage
        // item.
        Assert.Equal("002", Assert.Single(save.m_characterList).m_unitID);
        Assert.Equal("0100401", save.m_characterList[0].m_weaponID);
        Assert.Equal("0100101", Assert.Single(save.m_storage).m_equipmentID);
        Assert.Equal(1, save.FormationUnlockCount());
        Assert.Equal(8, save.CombatItemCarryCount());
        // The fresh save also writes its main progress to the "0_playerProgress" key as "0_1_0".
        Assert.Equal("0_1_0", PlayerPrefs.GetString("0_playerProgress"));

        // Cash goes 700 − 200 = 500. The live-time gain of 50 is tracked apart from this, because
        // Cash() reads 500 after the reopen.
        save.AddCash(700);
        save.AddLiveTimeGainCash(50);
        Assert.True(save.SubCash(200));
        // Each group of fields below is followed by the Save method for that group, and every
        // group is checked after the reopen.
        save.m_chapterProgress = 2; save.m_sectionProgress = 3; save.m_viewProgress = 1;
        save.SaveNormalProgress();
        save.m_advanceChapterProgress = 4; save.m_advanceSectionProgress = 2;
        save.SaveAdvanceProgress();
        save.m_hasSwitchToInstanceMode = true;
        save.SaveAdvanceModeSwitcher();
        // Sub-line index 2 at 6 is read back as sub-line C complete.
        save.m_subLineProgress[2] = 6; save.m_subLineViewProgress[2] = 1;
        save.SaveNormalSubLineProgresses();
        save.m_advanceSubLineProgress[1] = 3;
        save.SaveAdvanceSubLineProgresses();
        // The arguments that are checked later are experience 1200, skill A level 2 and skill B
        // level 3, with weapon 0100502 and armor 0100102.
        Assert.True(save.AddCharacter("006", 1200, 2, 3, -1, -1, 0, "0100502", "0100102", string.Empty));
        // This puts 006 at arena position 7 with manual tactics. After the reopen, 006 has party
        // order 1 and tactics value 2.
        Assert.True(save.AddCharacterToFormation("006", 7, (int)GameDef.CharacterTacticsType.Manual));
        save.GetSaveCharacter("002").SetArmor("0100206", string.Empty);
        save.SaveCharacters();
        // The returned slot index is used after the reopen to find the stored addition.
        int slot = save.AddEquipmentToStorage("0100406", "01124601");
        save.m_tutorialFlags[3] = true; save.m_tutorialFlags[40] = true;
        save.SaveTutorialProgress();
        save.m_earnedAchievement[2] = true; save.m_earnedAchievement[40] = true; save.m_rewardedAchievement[2] = true;
        save.SaveEarnedAchievement();
        save.SaveRewardedAchievement();
        // The first record, with time 120, is taken. The worse time of 200 is refused and returns
        // false, so 120 is what remains.
        Assert.True(save.ApplyRecord(ChapterCollection.LineType.Main, 1, 2, 120, 2, 300));
        Assert.False(save.ApplyRecord(ChapterCollection.LineType.Main, 1, 2, 200, 2, 300));
        // Raising the formation level to 2 and enabling type 5 brings the unlock count from 1 to
        // 2.
        save.m_formationLevel = 2; save.m_formationTypeEnable[5] = true;
        save.SaveFormationLevel();
        save.SaveFormationTypeEnable();
        // Using one combat item takes the carry count from 8 to 7 and the used count from 0 to 1.
        Assert.True(save.UseCombatItem());
        save.SetUsingLanguage(GameDef.Language.jpn);
        save.SaveUsingLanguage();

        save = Reopen();
        Assert.Equal(500, save.Cash());
        Assert.Equal(50, save.LiveTimeGainCash());
        Assert.Equal(new[] { 2, 3, 1, 4, 2 }, new[] { save.m_chapterProgress, save.m_sectionProgress, save.m_viewProgress, save.m_advanceChapterProgress, save.m_advanceSectionProgress });
        Assert.True(save.m_hasSwitchToInstanceMode);
        Assert.True(save.HasCompleteSublineChapterC());
        Assert.Equal(3, save.m_advanceSubLineProgress[1]);
        SaveCharacter mei = save.GetSaveCharacter("006");
        Assert.Equal(new[] { 1200, 2, 3, 7, 1, 2 }, new[] { mei.m_experience, mei.m_skillALevel, mei.m_skillBLevel, mei.m_arenaFormationPos, mei.m_arenaPartyOrder, mei.m_tactics });
        Assert.Equal("0100502", mei.WeaponID());
        Assert.Equal("0100206", save.GetSaveCharacter("002").ArmorID());
        // Both 002 and the newly added manual 006 count as manual members.
        Assert.Equal(2, save.CurrentManualMemberCount());
        Assert.Equal("01124601", save.m_storage[slot].m_additionID);
        // Flags that were never set, such as tutorial 8 and the reward for achievement 40, stay
        // false.
        Assert.True(save.m_tutorialFlags[3] && save.m_tutorialFlags[40] && !save.m_tutorialFlags[8]);
        Assert.True(save.m_earnedAchievement[40] && save.m_rewardedAchievement[2] && !save.m_rewardedAchievement[40]);
        Assert.Equal(120, save.GetRecord(ChapterCollection.LineType.Main, 1, 2).m_recordTime);
        Assert.Equal(2, save.FormationLevel());
        Assert.Equal(2, save.FormationUnlockCount());
        Assert.Equal(new[] { 7, 1 }, new[] { save.CombatItemCarryCount(), save.LiveTimeUsedCombatItemCount() });
        Assert.Equal(GameDef.Language.jpn, GameDef.UsingLanguage);
    }

    [Fact]
    public void XmlCarriesASaveAcrossAndDeleteClearsIt()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.AddCash(1234);
        save.m_chapterProgress = 1; save.m_sectionProgress = 4;
        save.SaveNormalProgress();
        save.AddCharacter("001", 5000, 3, 2, 4, 1, 1, "0100502", "0100302", string.Empty);
        save.AddEquipmentToStorage("0100102", string.Empty);
        save.m_earnedAchievement[33] = true;
        save.SaveEarnedAchievement();
        // The XML snapshot is taken before PlayerPrefs is wiped, so it can restore everything
        // written so far.
        string xml = SLWiz.GetSaveXML();
        // worn pairs the first character's current weapon and armor with the gear that 001 was
        // given.
        var worn = new[] { save.m_characterList[0].m_weaponID + " " + save.m_characterList[0].m_armorID, "0100502 0100302" };
        Assert.NotEqual(" ", worn[0]);

        // Once PlayerPrefs is wiped, a rebuilt save starts with 0 cash.
        PlayerPrefs.DeleteAll();
        Assert.Equal(0, Reopen().Cash());
        SLWiz.OverrideFromXMLString(xml);
        save = Reopen();
        Assert.Equal(1234, save.Cash());
        Assert.Equal(4, save.m_sectionProgress);
        // Restoring from XML keeps the character order: 002 first, then the added 001.
        Assert.Equal(new[] { "002", "001" }, save.m_characterList.ConvertAll(c => c.m_unitID).ToArray());
        Assert.Equal(5000, save.GetSaveCharacter("001").m_experience);
        Assert.Equal(worn, save.m_characterList.ConvertAll(c => c.m_weaponID + " " + c.m_armorID));   // what each wears
        // The default item stays at index 0, and the added item is at index 1.
        Assert.Equal("0100102", save.m_storage[1].m_equipmentID);
        Assert.True(save.m_earnedAchievement[33]);

        Assert.True(save.ApplyRecord(ChapterCollection.LineType.Main, 2, 0, 90, 0, 100));
        // Delete brings back the fresh-save defaults. Cash, progress, characters, storage,
        // achievements and records all return to their starting values.
        save.Delete();
        save = Reopen();
        Assert.Equal(0, save.Cash());
        Assert.Equal(1, save.m_sectionProgress);
        Assert.Equal("002", Assert.Single(save.m_characterList).m_unitID);
        Assert.Single(save.m_storage);
        Assert.False(save.m_earnedAchievement[33]);
        Assert.Equal(0, save.GetRecord(ChapterCollection.LineType.Main, 2, 0).m_recordTime);
    }

    [Fact]
    public void LevelsAndSkillPointsFollowExpThroughGameDef()
    {
        SaveCharacter character = SLWiz.GetSave().m_characterList[0];
        Assert.Equal(1, character.Level());
        Assert.Equal(0, character.UnspentSkillLevel());
        // One point short of RequireTotalExpForLevel(5), the level reads 5. One more point makes
        // it 6, with 2 unspent skill levels.
        character.GainExp((int)GameDef.RequireTotalExpForLevel(5) - 1);
        Assert.Equal(5, character.Level());
        character.GainExp(1);
        Assert.Equal(6, character.Level());
        Assert.Equal(2, character.UnspentSkillLevel());
        // Half of int.MaxValue is far beyond the cap, so experience stops at MaxExp and the level
        // stops at MaxLevel.
        character.GainExp(int.MaxValue / 2);
        Assert.Equal((int)GameDef.MaxExp(), character.m_experience);
        Assert.Equal(GameDef.MaxLevel, character.Level());
        // The gained experience is read back after the reopen, even though this test makes no
        // SaveCharacters call.
        Assert.Equal(GameDef.MaxLevel, Reopen().HighestCharacterLevel());
    }

    [Fact]
    public void FormationAndStorageStayInOrderWhenSomethingLeaves()
    {
        SaveTrunk save = SLWiz.GetSave();
        // AddCharacter refuses an ID that is already in the list (002) as well as an empty ID.
        Assert.False(save.AddCharacter("002", 0, 0, 1, 0));
        Assert.False(save.AddCharacter(string.Empty, 0, 0, 1, 0));
        save.AddCharacter("001", 0, -1, -1, 0);
        save.AddCharacter("004", 0, -1, -1, 0);
        save.AddCharacterToFormation("001", 3, 0);
        save.AddCharacterToFormation("004", 9, 0);
        // After this call, 002 shows party order -1, and 001 and 004 close up to 0 and 1 with no
        // gap.
        Assert.True(save.RemoveCharacterFromFormation(5));
        Assert.Equal(new[] { -1, 0, 1 }, save.m_characterList.ConvertAll(c => c.m_arenaPartyOrder).ToArray());
        Assert.Equal(2, save.MemberCountInFormation());
        Assert.True(save.RemoveCharacterAtIndex(1));
        // Index 5 lies past the end of the list, so nothing is removed and the call returns false.
        Assert.False(save.RemoveCharacterAtIndex(5));

        save.AddEquipmentToStorage("0100102", string.Empty);
        save.AddEquipmentToStorage("0100502", string.Empty);
        // An empty equipment ID is refused with -1.
        Assert.Equal(-1, save.AddEquipmentToStorage(string.Empty, string.Empty));
        Assert.True(save.DeleteEquipmentFromStorage(0));
        // After the first delete, two items remain, so index 2 is out of range.
        Assert.False(save.DeleteEquipmentFromStorage(2));

        save = Reopen();
        Assert.Equal(new[] { "002", "004" }, save.m_characterList.ConvertAll(c => c.m_unitID).ToArray());
        Assert.Equal(new[] { "0100102", "0100502" }, save.m_storage.ConvertAll(e => e.m_equipmentID).ToArray());
        // Of the two stored items, only one is a weapon.
        Assert.Single(save.ExtractEQListFrom(Equipment.EquipmentType.Weapon));
    }
}
