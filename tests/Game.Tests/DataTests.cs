// The game data, read by Hermes from the data files shipped under src/Assets/Resources/Data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the data files shipped with the game, mostly through Hermes's lookups: units, skills,
/// equipment, chapters, stages, plots, NPCs and localized strings. Most tests compare Hermes's
/// answers with expected IDs, counts and cross-references, such as every plot a chapter names
/// existing with clips. One test loads every data asset again with XmlSerializer and collects the
/// names its class does not declare. Another points Resources.Root at a file it writes itself and
/// restores the root in a finally block, so the following tests read the shipped data.
/// </summary>
public class DataTests : GameTest
{
    /// <summary>
    /// Every value of the language enum, so a language added to the enum is covered by the string
    /// tests without further changes.
    /// </summary>
    static readonly GameDef.Language[] Languages = (GameDef.Language[])Enum.GetValues(typeof(GameDef.Language));

    [Fact]
    public void HermesAnswersWhatTheGameAsksFor()
    {
        // The "000" format pads the index, so 1 becomes "001" and 12 becomes "012".
        foreach (string id in Enumerable.Range(1, 12).Select(i => i.ToString("000")))   // the twelve playable characters
        {
            UnitData unit = Hermes.GetUnitData(id);
            Assert.True(unit.m_isPlayerCharacter, id);
            // Each playable unit carries one level entry per level up to GameDef.MaxLevel, and the
            // entry for level 30 reports level 30.
            Assert.Equal(GameDef.MaxLevel, unit.m_unitLevelDataList.Count);
            Assert.Equal(30, Hermes.GetUnitLevelData(id, 30).m_level);
            // Skill IDs are built from the unit ID: for "002" they are "00900201" and "00900202".
            // Each needs data at GameDef.MaxSkillLevel.
            Assert.Equal(new[] { "009" + id + "01", "009" + id + "02" }, new[] { unit.m_skill1, unit.m_skill2 });
            foreach (string skill in new[] { unit.m_skill1, unit.m_skill2 })
                Assert.NotNull(Hermes.GetSkillLevelData(skill, GameDef.MaxSkillLevel));
        }
        Assert.Equal("00900101_hitP", Hermes.GetSkillSpecific().s00900101_hitParticle);
        Assert.NotEmpty(Hermes.GetEffectSpecific().stunnedParticle);
        Assert.NotEmpty(Hermes.GetSoundSpecific().m_victorySE);

        Assert.Equal(Weapon.WeaponType.Bracer, Hermes.GetWeaponData("0100502").m_weaponType);
        // GetEquipmentData returns the base type, so the weapon field is read through a cast.
        Assert.Equal(Weapon.WeaponType.Glove, ((WeaponData)Hermes.GetEquipmentData("0100406")).m_weaponType);
        Assert.Equal(Armor.ArmorType.Heavy, Hermes.GetArmorData("0100102").m_armorType);
        Assert.Equal(Equipment.EquipmentLevel.Level25, Hermes.GetEquipmentData("0100206").m_eqLevel);
        Assert.Equal(Equipment.EquipmentType.Trinket, Hermes.GetTrinketData("0100807").m_eqType);
        Assert.IsType<WeaponAdditionData>(Hermes.GetAdditionData("01124601"));
        Assert.NotNull(Hermes.GetArmorAdditionData("01113601"));
        Assert.NotNull(Hermes.GetTrinketAdditionData("01008070104"));
        Assert.Equal(NPCData.ActType.EnterArena, Hermes.GetNPCData("002").m_actType);

        // a plot's line file saved with Windows or Unix line endings
        string root = Resources.Root;
        // Points the resource root at a folder under the persistent data path and writes a line
        // file there, ending the first line with \r\n and the second with \n. Both lookups must
        // return the text after '^' with no stray \r, and the finally block restores the shipped
        // root.
        Resources.Root = Path.Combine(Application.persistentDataPath, "Resources");
        Directory.CreateDirectory(Path.Combine(Resources.Root, "Data/Localized/en"));
        File.WriteAllText(Path.Combine(Resources.Root, "Data/Localized/en/Lines_X1_1.xml"), "X1_1_0_b^Hello.\r\nX1_1_1_b^Bye.\n");
        try
        {
            Assert.Equal("Hello.", Hermes.GetLine(GameDef.Language.en, "X1_1", "X1_1_0_b"));
            Assert.Equal("Bye.", Hermes.GetLine(GameDef.Language.en, "X1_1", "X1_1_1_b"));
        }
        finally { Resources.Root = root; }
    }

    // The sections the save's progress reaches: main chapters 0 (2 sections) and 1-7 (5 each, LevelDirector.ArenaEnd),
    // chapter 8 after the main line (Camp reads its section 1), the sub lines of SaveTrunk.m_subLineProgress.
    [Fact]
    public void EverySectionTheSaveReachesHasItsStageMobsPlotsAndNpcs()
    {
        ChapterCollection chapters = Hermes.GetChapterCollection();
        // Nine main chapters: chapter 0 with 2 sections, chapters 1 to 7 with 5 each and chapter 8
        // with 1. Chapter 8's only section has no waves.
        Assert.Equal(new[] { 2, 5, 5, 5, 5, 5, 5, 5, 1 }, chapters.m_chapterList.Select(c => c.m_sectionList.Count));
        // The sub chapters must match the save's m_subLineProgress in count, with 5 sections each.
        Assert.Equal(Enumerable.Repeat(5, SLWiz.GetSave().m_subLineProgress.Length), chapters.m_subChapterList.Select(c => c.m_sectionList.Count));
        Assert.Empty(chapters.m_chapterList[8].m_sectionList[0].m_waveList);

        StageCollection stages = Hermes.GetStageCollection();
        List<string> plots = Hermes.GetPlotCollection().m_plotIDs;
        List<string> npcs = Hermes.GetNPCDataCollection().m_npcIDs;
        foreach (ChapterData chapter in chapters.m_chapterList.Concat(chapters.m_subChapterList))
        {
            foreach (string plot in chapter.GetCompleteDialogueIDs())
            {
                Assert.Contains(plot, plots);
                Assert.NotEmpty(Hermes.GetPlot(plot).m_plotClips);
            }
            foreach (SectionData section in chapter.m_sectionList)
            {
                StageCompound stage = null;
                // GetStageCompound fills the stage through ref and reports success; the stage ID
                // is the failure message.
                Assert.True(stages.GetStageCompound(section.m_stageID, ref stage), section.m_stageID);
                // Mobs in both the normal and the advance-mode waves must have level data up to
                // the level they spawn at.
                foreach (SectionMobData mob in section.m_waveList.Concat(section.m_advanceModeWaveList).SelectMany(w => w.m_mobList))
                    Assert.True(Hermes.GetUnitData(mob.m_ID).m_unitLevelDataList.Count >= mob.m_level, mob.m_ID);
                // Empty NPC slots are skipped; every named NPC must be in the NPC collection.
                foreach (string npc in section.m_npcs.Where(n => n != string.Empty))
                    Assert.Contains(npc, npcs);
                if (section.m_joinCharacterID != string.Empty)
                {
                    Assert.NotNull(Hermes.GetUnitData(section.m_joinCharacterID));
                    Assert.NotNull(Hermes.GetWeaponData(section.m_joinCharacterWeapon));
                }
            }
        }
        // and the NPCs the camp names itself once the main line or a sub line is complete
        foreach (string npc in new[] { "003", "005", "006", "007", "008", "009", "010", "011", "002", "004", "Trader" })
            Assert.Contains(npc + "_a", npcs);
        // xUnit's Superset passes when the NPC set contains every listed ID.
        Assert.Superset(new HashSet<string> { "Board", "Storage", "BuddyCollection", "UFO02_a", "Papa_0", "012_a" }, new HashSet<string>(npcs));
        foreach (string npc in npcs)
            Assert.NotEmpty(Hermes.GetNPCData(npc).m_aniSpriteName);
    }

    // XmlSerializer skips what its classes do not declare: a misspelt element would leave its field at the default.
    [Fact]
    public void EveryDataFileUsesOnlyTheNamesItsClassDeclares()
    {
        var files = new List<KeyValuePair<string, Type>>
        {
            Pair(ResourcePath.SoundSpXMLFile, typeof(SoundSpecific)), Pair(ResourcePath.EffectSpXMLFile, typeof(EffectSpecific)),
            Pair(ResourcePath.SkillSpXMLFile, typeof(SkillSpecific)), Pair(ResourcePath.SkillXMLFile, typeof(SkillDataCollection)),
            Pair(ResourcePath.UnitDataCollectionXMLFile, typeof(UnitDataCollection)), Pair(ResourcePath.ChapterXMLFile, typeof(ChapterCollection)),
            Pair(ResourcePath.EquipmentXMLFile, typeof(EquipmentDataCollection)), Pair(ResourcePath.AdditionXMLFile, typeof(AdditionDataCollection)),
            Pair(ResourcePath.StageCollectionXMLFile, typeof(StageCollection)), Pair(ResourcePath.PlotCollectionXMLFile, typeof(PlotCollection)),
            Pair(ResourcePath.NPCCollectionXMLFile, typeof(NPCDataCollection)), Pair(ResourcePath.LocalizedStringDataXMLFile, typeof(LocalizedStringData)),
        };
        files.AddRange(Hermes.GetPlotCollection().m_plotIDs.Select(id => Pair(ResourcePath.PlotXMLDir + "Plot_" + id, typeof(Plot))));
        files.AddRange(Hermes.GetNPCDataCollection().m_npcIDs.Select(id => Pair(ResourcePath.NPCXMLFile + "_" + id, typeof(NPCData))));

        foreach (var file in files)
        {
            // Each file is loaded as a TextAsset by its resource path, and a missing file fails
            // with that path as the message.
            TextAsset text = Resources.Load(file.Key, typeof(TextAsset)) as TextAsset;
            Assert.True(text != null, file.Key);
            XmlSerializer serializer = new XmlSerializer(file.Value);
            List<string> unknown = new List<string>();
            // UnknownNode fires for each element or attribute the type does not map, which would
            // otherwise be skipped without any error.
            serializer.UnknownNode += (sender, e) => unknown.Add(file.Key + ": " + e.Name);
            serializer.Deserialize(new StringReader(text.text));
            Assert.Empty(unknown);
        }
    }

    /// <summary>
    /// Shortens the file list entries above.
    /// </summary>
    static KeyValuePair<string, Type> Pair(string path, Type type)
    {
        return new KeyValuePair<string, Type>(path, type);
    }

    [Fact]
    public void EveryLanguageHasEveryStringAndLine()
    {
        LocalizedStringData stringData = Hermes.GetLocalizedStringData();
        // The string data holds exactly one category per category type.
        Assert.Equal(Hermes.CatTypeCount, stringData.m_cats.Count);
        foreach (GameDef.Language lang in Languages)
        {
            foreach (LocalizedStringData.StringCat cat in stringData.m_cats)
                foreach (string id in cat.m_IDs)
                    Assert.True(Hermes.GetLocalizedString(cat.m_catType, lang, id) != string.Empty, lang + " " + cat.m_catType + " " + id);
            foreach (string npc in Hermes.GetNPCDataCollection().m_npcIDs)
                Assert.DoesNotContain(Hermes.GetNPCLines(lang, npc).SelectMany(d => d), l => l.m_line == string.Empty);
            Dictionary<string, string> speakers = Hermes.GetLocalizedPlotSpeakerName(lang);
            foreach (string plotID in Hermes.GetPlotCollection().m_plotIDs)
            {
                Plot plot = Hermes.GetPlot(plotID);
                for (int i = 0; i < plot.m_plotClips.Count; i++)
                {
                    // A plot's lines are keyed by plot ID, clip index and "_b": clip 0 of "M1_1"
                    // is "M1_1_0_b". Each clip's speaker name ID must be in that language's
                    // speaker table.
                    Assert.True(Hermes.GetLine(lang, plotID, plotID + "_" + i + "_b") != string.Empty, lang + " " + plotID + " " + i);
                    Assert.True(speakers.ContainsKey(plot.m_plotClips[i].m_bottomNameStringID), lang + " " + plot.m_plotClips[i].m_bottomNameStringID);
                }
            }
        }
        // Two General strings that must exist as IDs, checked apart from the loop above.
        Assert.Contains("Confirm_Leave_Game", stringData.m_cats[(int)Hermes.LocalizedStringCatType.General].m_IDs);
        Assert.Contains("notify_not_enough_cash", stringData.m_cats[(int)Hermes.LocalizedStringCatType.General].m_IDs);
    }

    // Each equipment alone and with each addition of its level, named as the storage, trade and loot show it (the
    // strings themselves are checked in every language above).
    [Fact]
    public void EveryEquipmentAndEachAdditionOfItsLevelIsNamed()
    {
        // Each armour, weapon and trinket is built first with no addition (Prepend puts it first)
        // and then with each addition listed under its equipment level, across every quality group
        // of that level.
        EquipmentDataCollection eqs = Hermes.GetEquipmentDataCollection();
        AdditionDataCollection adds = Hermes.GetAdditionDataCollection();
        List<Equipment> items = new List<Equipment>();
        foreach (ArmorData data in eqs.m_armorDataList)
            items.AddRange(adds.m_armorAdditionLDataList[(int)data.m_eqLevel].m_LQDataList.SelectMany(q => q.m_armorAdditions)
                .Select(a => new Armor(data, a)).Prepend(new Armor(data, null)));
        foreach (WeaponData data in eqs.m_weaponDataList)
            items.AddRange(adds.m_weaponAdditionLDataList[(int)data.m_eqLevel].m_LQDataList.SelectMany(q => q.m_weaponAdditions)
                .Select(a => new Weapon(data, a)).Prepend(new Weapon(data, null)));
        foreach (TrinketData data in eqs.m_trinketDataList)
            items.AddRange(adds.m_trinketAdditionLDataList[(int)data.m_eqLevel].m_LQDataList.SelectMany(q => q.m_trinketAdditions)
                .Select(a => new Trinket(data, a)).Prepend(new Trinket(data, null)));
        // 63 base items in total across the three equipment lists.
        Assert.Equal(63, eqs.m_armorDataList.Count + eqs.m_weaponDataList.Count + eqs.m_trinketDataList.Count);

        foreach (Equipment item in items)
            Assert.False(item.LocalizedName(GameDef.Language.en).Trim() == string.Empty, item.EqID() + "+" + item.AdditionID());
    }

    [Fact]
    public void MissingIdsGetTheCodesFallback()
    {
        // Unknown IDs, level 31 for a unit and skill level 0 all return null instead of throwing.
        Assert.Null(Hermes.GetUnitData("999"));
        Assert.Null(Hermes.GetUnitLevelData("002", 31));
        Assert.Null(Hermes.GetSkillData("00000000"));
        Assert.Null(Hermes.GetSkillLevelData("00900101", 0));
        Assert.Null(Hermes.GetEquipmentData("0109901"));
        Assert.Null(Hermes.GetAdditionData("01199999"));
        Assert.Null(Hermes.GetSectionData(ChapterCollection.LineType.Main, 9, 1));
        // Missing chapters and sections return null and log the missing number.
        Assert.True(Logged("Chapter not exist: 9"));
        Assert.Null(Hermes.GetSectionData(ChapterCollection.LineType.Sub, 0, 6));
        Assert.True(Logged("Section not exist: 6"));
        // An unknown plot returns an object with no clips. An unknown NPC returns data that
        // carries the asked ID and has no lines.
        Assert.Empty(Hermes.GetPlot("Z9_9").m_plotClips);
        Assert.Equal("Nobody", Hermes.GetNPCData("Nobody").m_ID);
        Assert.Empty(Hermes.GetNPCLines(GameDef.Language.en, "Nobody"));
        // Missing lines and string keys return an empty string.
        Assert.Equal(string.Empty, Hermes.GetLine(GameDef.Language.en, "M1_1", "M1_1_99_b"));
        Assert.Equal(string.Empty, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.Language.en, "no_such_key"));
        SaveTrunk save = SLWiz.GetSave();
        save.AddEquipmentToStorage("0109901", string.Empty);
        save.AddEquipmentToStorage("0100502", "01199999");
        // The unknown equipment and the weapon with an unknown addition both stay out of the
        // weapon list, and the unknown equipment ID is logged.
        Assert.Empty(save.ExtractEQListFrom(Equipment.EquipmentType.Weapon));
        Assert.True(Logged("Eq id not exist. Plz check it: 0109901"));
    }
}
