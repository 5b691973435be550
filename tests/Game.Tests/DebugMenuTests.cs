// The debug menus (CrashMaker in the camp, MineProbe, FPS), pressed through the stand-in's IMGUI.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the debug menus by pressing named IMGUI buttons and typing into labelled fields, then
/// checks the effect on the save, the camp's displays, the log and PlayerPrefs. Most tests start
/// from OpenDebugMenu, which marks every tutorial flag done, loads the Camp scene, waits until the
/// camp's collider is enabled and opens the Debug act. Press queues button names with GUI.Press and
/// runs two frames, so the queued presses are handled in one OnGUI pass and the page they lead to
/// is drawn. Values typed with GUI.Type are read when a later press needs them, so each Type comes
/// before the Press of its button. The MineProbe and FPS tests create their component on a bare
/// GameObject instead of opening a scene.
/// </summary>
public class DebugMenuTests : GameTest
{
    // The camp open from the save of a player past the tutorials, its debug menu shown (the UFO's act).
    static Camp OpenDebugMenu()
    {
        SaveTrunk save = SLWiz.GetSave();
        // The flags change only the cached save, since nothing here calls SaveTutorialProgress;
        // the camp opens without a tutorial in the way.
        for (int i = 0; i < save.m_tutorialFlags.Length; i++) save.m_tutorialFlags[i] = true;
        Open("Camp");
        // Find is checked twice because the camp may not exist yet on an early frame; the test
        // fails if ten seconds pass without an enabled collider.
        Assert.True(RunUntil(() => Find<Camp>() != null && Find<Camp>().collider.enabled, 10f));
        Camp camp = Find<Camp>();
        // Opening the Debug act directly shows the menu without walking the player to its NPC.
        camp.OpenUI(NPCData.ActType.Debug);
        return camp;
    }

    // Presses the buttons (after what was typed) in the next OnGUI pass, and draws the page that follows.
    static void Press(params string[] buttons)
    {
        foreach (string button in buttons) GUI.Press(button);
        // Two frames: presses made on a page that is not drawn yet would have no button to match,
        // so the second frame draws the next page before any later Press.
        Run(2 * PlayerLoop.FrameTime);
    }

    [Fact]
    public void GeneralPageSetsCashAndSushi()
    {
        Camp camp = OpenDebugMenu();
        SaveTrunk save = SLWiz.GetSave();
        Press("General");
        GUI.Type("Cash", "4321");
        GUI.Type("Sushi count", "7");
        GUI.Type("Sushi level", "3");
        // Each Set button reads only its own field, so all three values apply in one pass.
        Press("Cash/Set", "Sushi count/Set", "Sushi level/Set");
        Assert.Equal(new[] { 4321, 7, 3 }, new[] { save.Cash(), save.m_combatItemCarryCount, save.m_combatItemLevel });
        // The camp's cash label follows the save at once, without reopening the camp.
        Assert.Equal("4321", camp.m_cashDisplay.m_cashLabel.text);

        GUI.Type("Cash", "lots");
        // A value that is not a number is refused: the cash stays at the 4321 set above, and the
        // menu logs why.
        Press("Cash/Set");
        Assert.Equal(4321, save.Cash());
        Assert.True(Logged("Cash string illegal."));
    }

    [Fact]
    public void ProgressButtonsSwitchTheStageSaveTheProgressAndSetTheCampTime()
    {
        Camp camp = OpenDebugMenu();
        Press("General");
        GUI.Type("Chapter", "1");
        GUI.Type("Section", "4");
        GUI.Type("Set camp time", "12");
        // Switch BG reads the chapter and section typed above, 1 and 4, and changes the camp's
        // background; Set camp time reads 12.
        Press("Switch BG", "Set camp time/Set");
        Assert.Equal("zs_cave", camp.m_campBGLayer1[0].spriteName);
        Assert.False(camp.m_campFire[0].activeSelf);   // noon: the fire is out
        // The background music changes over about a second, so the clip is checked after 1.1
        // seconds.
        Run(1.1f);
        Assert.StartsWith("campDayBGM", Ekho.m_audioSourceMainBGMChannel.clip.name);

        Press("Back");
        // Back returns to the menu's first page, which is where Progress is pressed from.
        Press("Progress");
        GUI.Type("Chapter", "3");
        GUI.Type("Section", "2");
        Press("Set Main Progress");
        // Clearing the cache makes the next GetSave read the stored save, so the check shows the
        // progress was written, not only changed in memory.
        SLWiz.ClearCache();
        Assert.Equal(new[] { 3, 2 }, new[] { SLWiz.GetSave().m_chapterProgress, SLWiz.GetSave().m_sectionProgress });
    }

    [Fact]
    public void CharacterPagesAddLevelAndReplaceCharacters()
    {
        OpenDebugMenu();
        SaveTrunk save = SLWiz.GetSave();
        Press("Characters");
        // The label must match exactly, trailing colon and space included.
        GUI.Type("Character ID: ", "004");
        GUI.Type("Level: ", "5");
        Press("Add", "Set Level");
        Assert.True(save.CharacterExist("004"));
        // Level 5 is checked as the total experience for level 4: level n is stored as
        // RequireTotalExpForLevel(n - 1), the same rule the other tests use.
        Assert.Equal((int)GameDef.RequireTotalExpForLevel(4), save.m_characterList[0].m_experience);

        Press("Back");
        Press("Quick Characters");
        Press("lv 6");
        // lv 6 fills the list to twelve characters, and the character at index 0 now holds the
        // total for level 5.
        Assert.Equal(12, save.m_characterList.Count);
        Assert.Equal((int)GameDef.RequireTotalExpForLevel(5), save.m_characterList[0].m_experience);
    }

    // All twelve characters have their data: one of the quick characters shows in the buddy book and fights in the team.
    [Fact]
    public void AQuickCharacterOpensInTheBuddyBookAndFights()
    {
        SaveTrunk save = SLWiz.GetSave();
        for (int i = 0; i < save.m_tutorialFlags.Length; i++) save.m_tutorialFlags[i] = true;
        // Unlike OpenDebugMenu, this writes the flags out, which matters because the Play scene is
        // opened later in this test.
        save.SaveTutorialProgress();
        Camp camp = OpenDebugMenu();
        Press("Quick Characters");
        Press("lv 6");
        Press("Back");
        // Back then Close leaves the debug menu so the camp can open another act; the second of
        // run lets the close finish.
        Press("Close");
        Run(1f);

        camp.OpenUI(NPCData.ActType.BuddyCollection);
        Run(2f);
        UIBuddyCollectionBody body = Find<UIBuddyCollectionBody>();
        body.m_buddySelector.SendMessage("OnRightArrow");
        // Two right arrows from the first character reach 003.
        body.m_buddySelector.SendMessage("OnRightArrow");
        Assert.Equal("003", body.m_buddySelector.m_displayingCharacterName.spriteName);
        Assert.Equal("Lv6", body.m_buddyInfo.m_expBar.m_lvText.text);
        Assert.EndsWith(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "role_dmg"), body.m_buddyInfo.m_role.text);

        SaveCharacter hana = save.GetSaveCharacter("003");
        hana.m_arenaFormationPos = 4;
        hana.m_arenaPartyOrder = 4;
        // Position 4 and party order 4 put 003 in the arena team; Save writes the character so the
        // Play scene sees it.
        hana.Save();
        save.m_viewProgress = 1;
        Open("Play");
        Arena arena = Find<Arena>();
        // Waits up to 20 seconds for five player units, then checks that 003 is one of them.
        Assert.True(RunUntil(() => arena.GetPlayerUnits().Count == 5, 20f));
        Assert.Contains(arena.GetPlayerUnits(), u => u.CharacterID() == "003");
        // Waits up to two minutes for the scoreboard body to become active; damage recorded for
        // 003 then shows it took part.
        Assert.True(RunUntil(() => Find<LevelDirector>().m_arenaScoreBoard.m_scoreBoardBody.gameObject.activeSelf, 120f));
        Assert.True(BattleStatistic.TotalDamageOutputByCharacter["003"] > 0);
    }

    [Fact]
    public void EquipmentPageAddsAndDeletesStorageItems()
    {
        OpenDebugMenu();
        SaveTrunk save = SLWiz.GetSave();
        // New items go to the end of storage, so the generated item is found at index count.
        int count = save.m_storage.Count;
        Press("Equipment");
        GUI.Type("Equipment ID", "0100101");
        GUI.Type("Addition ID", "01111001");
        Press("Generate");
        Assert.Equal(count + 1, save.m_storage.Count);
        Assert.Equal("01111001", save.m_storage[count].m_additionID);

        GUI.Type("Equipment ID", "nope");
        Press("Generate");
        // An unknown ID is logged and adds nothing, which the size check after the deletion below
        // also shows.
        Assert.True(Logged("[Error]: [nope] id not exist!"));

        GUI.Type("Delete eq at index", count.ToString());
        Press("Delete");
        // One add and one delete at index count bring the storage back to its starting size.
        Assert.Equal(count, save.m_storage.Count);
        GUI.Type("Delete eq at index", "99");
        Press("Delete");
        // 99 is past the end of storage, so the menu logs the index instead of deleting.
        Assert.True(Logged("Illegal index: 99"));
    }

    [Fact]
    public void SoundPageKeepsTheVolumes()
    {
        OpenDebugMenu();
        Press("Sound");
        Ekho.m_audioSourceMainBGMChannel.volume = 0.2f;   // what its slider sets
        Press("Back");
        // Leaving the Sound page is what stores the channel's volume in PlayerPrefs under
        // BGMVolume.
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("BGMVolume"));
        Open("Camp");   // the next scene's sound manager starts at the kept volume
        Assert.Equal(0.2f, Ekho.m_audioSourceMainBGMChannel.volume);
    }

    [Fact]
    public void QuickAdvanceOpensEveryLineAndQuits()
    {
        OpenDebugMenu();
        Press("QuickAdvance mode");
        // The second press confirms; it saves the advance progress and asks the player loop to
        // quit.
        Press("Quick switch to advance mode.");
        Assert.True(PlayerLoop.QuitRequested);
        // Reading the save back from storage shows the progress was written before the quit.
        SLWiz.ClearCache();
        SaveTrunk save = SLWiz.GetSave();
        Assert.Equal(new[] { 8, 1, 1, 1, 6, 6 }, new[] { save.m_chapterProgress, save.m_sectionProgress, save.m_advanceChapterProgress,
            save.m_advanceSectionProgress, save.m_subLineProgress[3], save.m_advanceSubLineProgress[0] });
        Assert.True(save.m_hasSwitchToInstanceMode);
    }

    [Fact]
    public void MineProbePrintsItsPaths()
    {
        // The component alone is enough here: its own OnGUI draws the two buttons pressed below.
        new GameObject("MineProbe").AddComponent<MineProbe>();
        Press("Show Presist Path", "Show documents Path");
        Assert.True(Logged("[Console] " + Application.persistentDataPath));
        // Only the folder's tail is checked, so the test does not depend on where documents live
        // on the host.
        Assert.True(Logged("/Documents"));
    }

    [Fact]
    public void FPSShowsTheFrameRateInItsColour()
    {
        GameObject go = new GameObject("FPS");
        tk2dTextMesh text = go.AddComponent<tk2dTextMesh>();
        go.AddComponent<FPS>().m_fpsSpriteText = text;
        // Sixteen steps of 1/32 second make half a second: 16 frames in 0.5 s read as 32 frames a
        // second.
        for (int i = 0; i < 16; i++) PlayerLoop.Step(1f / 32f);   // one update interval at 32 frames a second
        Assert.Equal("32", text.text);
        // At 32 frames a second the text is shown in cyan.
        Assert.Equal(Color.cyan, text.color);
    }
}
