// Battle and the Play scene: a section played by the Play scene's mage, the fight, the results and the
// player's controls, through the game's own classes.
using System;
using System.Linq;
using Com.Misatix;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game's scenes and a bare arena through the ArenaTest harness. Each test sets the save
/// or CrossSceneVars, opens "Play" or calls OpenArena, then polls a condition for a limited number
/// of seconds with RunUntil, PlayUntil or FightUntil before checking units, UI and the save.
/// PlayUntil makes each poll first send the continue messages of any plot, tutorial, score board or
/// mission-failed dialog on screen, so a whole section plays out without scripted taps. Frame
/// stepping, Find and AddUnit come from the base class, and later checks rely on the state the
/// earlier waits left behind.
/// </summary>
public class BattleTests : ArenaTest
{
    // What the player taps when the game waits for it: the plot, a tutorial, the score board, mission failed.
    static bool PlayUntil(Func<bool> condition, float seconds)
    {
        // The taps run before the condition on every poll, so a dialog that appears is answered in
        // that same pass and the scene can move on.
        return RunUntil(() =>
        {
            Tap<PlotDialogue>("OnContinueButton");
            Tap<TutorialInterface>("Pressed");
            Tap<UIArenaScoreBoardBody>("OnContinueButton");
            Tap<MissionFailed>("OnContinueButton");
            return condition();
        }, seconds);
    }

    static void Tap<T>(string message) where T : Component
    {
        T target = Find<T>();
        // Find returns null when no such component is up, which makes a tap on an absent dialog do
        // nothing; SendMessage calls the handler by name, as the UI would.
        if (target != null) target.SendMessage(message);
    }

    [Fact]
    public void PlaysTheSavedSectionFromItsPlotBackToCamp()
    {
        Open("Play");
        // The dialogue's bottom text is empty until the plot fills it in, so the test waits for
        // non-empty text before reading the first line.
        Assert.True(RunUntil(() => Find<PlotDialogue>() != null && Find<PlotDialogue>().m_bottomText.text.Length > 0, 15f));
        Assert.Equal("Goblins on the road again. Let us clear them out.", Find<PlotDialogue>().m_bottomText.text);

        LevelDirector director = Find<LevelDirector>();
        // Switches the director to a fixed test time of 21; the stage-light checks below expect a
        // lit light with an intensity from 0.8 to 1.8 that is not 1.
        director.m_useTestTime = true;
        director.m_testTime = 21;
        // "2/2" on the wave label means the second of two waves has begun; the stage sprite, the
        // light and the single player unit are checked at that point.
        Assert.True(PlayUntil(() => director.m_waveLabel.text == "2/2", 60f));
        Assert.Equal("zs_grassland", director.m_stage.m_layer01.m_blocks[0].GetComponent<tk2dSprite>().spriteName);
        Assert.True(director.m_stageLight.activeSelf);
        Assert.InRange(director.m_stageLight.GetComponent<Light>().intensity, 0.8f, 1.8f);
        Assert.NotEqual(1f, director.m_stageLight.GetComponent<Light>().intensity);
        Assert.Equal("002", director.m_arena.GetPlayerUnits().Single().CharacterID());
        Assert.Contains("eyeBlink", director.m_arena.m_uiTeamList.m_teamUnits[0].m_eyeRoot.transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Played);

        bool slowMotion = false;
        // Because of |=, once any poll sees a 0.2 time scale the flag stays set, and the
        // short-circuit && checks the loaded scene only after that; the wait therefore ends at
        // Camp only if slow motion was seen on the way.
        Assert.True(PlayUntil(() => (slowMotion |= Time.timeScale == 0.2f) && Application.loadedLevelName == "Camp", 120f));
        Assert.Equal(1f, Time.timeScale);
        SaveTrunk save = SLWiz.GetSave();
        // After the win, section progress has moved to 2, the save holds character 001 and 002 has
        // gained experience.
        Assert.Equal(2, save.m_sectionProgress);
        Assert.NotNull(save.GetSaveCharacter("001"));
        Assert.True(save.GetSaveCharacter("002").m_experience > 0);
    }

    [Fact]
    public void TheTeamComesFromTheSaveWithItsPlaceTacticsLevelEquipmentAndFormation()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_viewProgress = 1;
        save.m_usingFormationType = 1;
        SaveCharacter ryu = save.GetSaveCharacter("002");
        // Experience equal to RequireTotalExpForLevel(4) is expected to read as Level 5 further
        // down.
        ryu.m_experience = (int)GameDef.RequireTotalExpForLevel(4);
        // Under formation type 1, position 3 is expected to place the unit at (-60, 20).
        ryu.m_arenaFormationPos = 3;
        ryu.m_tactics = 0;
        ryu.SetArmor("0100101", "01111001");
        Open("Play");
        Arena arena = Find<Arena>();
        Assert.True(RunUntil(() => arena.GetPlayerUnits().Count == 1, 20f));
        Unit unit = arena.GetPlayerUnits()[0];
        Assert.Equal(5, unit.Level());
        Assert.Equal(new Vector2(-60, 20), unit.CurrentPosition());
        Assert.Equal(UnitDefine.UnitTacticType.Auto, unit.TacticType());
        // The expected stats are kept as the sums and products they come from; with integer
        // division, 29 * 110 / 100 = 3190 / 100 = 31.
        Assert.Equal(228 + 5, unit.MaxHP());
        Assert.Equal(8 + 4 + 1, unit.Def());
        Assert.Equal(29 * 110 / 100, unit.Atk());
    }

    [Fact]
    public void UnitsTargetMoveShootCastAndDieThroughTheirTrees()
    {
        OpenArena();
        Unit kit = AddUnit(Arena.TeamType.Player, "001", null, 4, UnitDefine.UnitTacticType.Auto);
        Unit goblin = AddUnit(Arena.TeamType.Enemy, "501", null, 0);
        AddUnit(Arena.TeamType.Enemy, "501", null, 0);
        Vector2 start = goblin.CurrentPosition();
        // Fight starts the bare arena's battle; m_result stays null until the fight ends, and true
        // means the player's side won.
        m_arena.Fight();

        bool arrows = false, hitNums = false;
        Assert.True(FightUntil(() =>
        {
            // Arrows and hit numbers are short-lived objects, so each poll ORs in whether one
            // exists; a single sighting over the whole fight is enough.
            arrows |= GameObject.Find("Arrow(Clone)") != null;
            hitNums |= GameObject.Find("hitNum") != null;
            return m_result != null;
        }, 60f));
        Assert.True(m_result.Value);
        Assert.True(arrows && hitNums);
        // The goblin is expected to have moved toward lower x before dying.
        Assert.True(goblin.CurrentPosition().x < start.x);
        Assert.Equal(0, goblin.CurrentHP());
        Assert.Contains(kit.UnitRoot().GetComponentsInChildren<tk2dSpriteAnimator>()[0].Played, clip => clip.StartsWith("Skill"));
        Assert.True(BattleStatistic.GetTotalAccumulateTime() > 0f);
        // Two more seconds after the result are expected to leave exactly one UnitRef in the
        // scene.
        Fight(2f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<UnitRef>());
    }

    [Fact]
    public void ATeamSlotDroppedAfterItsUnitWasSelectedOrDiedServesTheNextUnit()
    {
        OpenArena();
        UIArenaTeamUnit slot = m_arena.m_uiTeamList.m_teamUnits[0];
        AddUnit(Arena.TeamType.Player, "002", null, 4);
        slot.m_button.Press();
        // CleanUp after a selection must clear the current selection and show the slot's eye root
        // again.
        m_arena.CleanUp();
        Assert.Null(m_arena.m_uiTeamList.CurrentSelectingUnit());
        Assert.True(slot.m_eyeRoot.activeSelf);

        Unit ryu = AddUnit(Arena.TeamType.Player, "002", null, 4);
        // The 100000 damage is far beyond the unit's HP, and the source is an enemy created
        // inline, so the unit dies before the next CleanUp.
        ryu.TakeDamage(100000, Color.red, false, "", "", 0f, AddUnit(Arena.TeamType.Enemy, "501", null, 0));
        m_arena.CleanUp();
        ryu = AddUnit(Arena.TeamType.Player, "002", null, 4);
        // Pressing the same slot now selects the unit added after the death, and the portrait
        // colour is expected to be white again.
        slot.m_button.Press();
        Assert.Same(ryu, m_arena.m_uiTeamList.CurrentSelectingUnit());
        Assert.Equal(Color.white, slot.m_portrait.color);
    }

    [Fact]
    public void AStageBlockScrollsWithinItsLayerWhereverTheLayerStands()
    {
        Open("Play");
        StageLayer layer = Find<LevelDirector>().m_stage.m_layer01;
        layer.transform.position = new Vector3(300f, 0f, 0f);
        StageBlock block = layer.m_blocks[0];
        block.transform.localPosition = new Vector3(100f, 0f, 0f);
        // The layer sits at x = 300 in the world, yet the block's local x moves from 100 to 80:
        // ShiftOffset(-20) acts in layer space only.
        block.ShiftOffset(-20);
        Assert.Equal(80f, block.transform.localPosition.x);
    }

    [Fact]
    public void AWinSharesTheDoubledExpAmongTheLivingAndSavesTheCoins()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_viewProgress = 1;
        save.m_tutorialFlags[3] = true;
        save.AddCharacter("001", 0, 1, 1, 1, 1, 0, null, null, null);
        save.GetSaveCharacter("002").m_experience = 90;
        // The experience buff flag is set before the scene opens; the score board is expected to
        // show "x2" and to clear the flag.
        PersistentManager<AriesGame>.Instance.vedioExpBuff = true;
        Open("Play");
        UIArenaScoreBoardBody body = Find<LevelDirector>().m_arenaScoreBoard.m_scoreBoardBody;
        Assert.True(PlayUntil(() => body.gameObject.activeSelf, 120f));
        Assert.Equal("x2", body.m_ExpbuffText.text);
        // The board shows 80 total experience; at Camp, 002 has gone from 90 to 130 and 001 from 0
        // to 40, so the 80 is split evenly between the two characters.
        Assert.Equal("80", body.m_totalExpText.text);
        Assert.False(PersistentManager<AriesGame>.Instance.vedioExpBuff);

        // The loot display is expected to show the save's cash as it stands when the board
        // appears.
        Assert.Equal(save.Cash().ToString(), Find<Arena>().m_lootDisplay.m_value.text);
        // The experience bar's level text is animated, so the test polls until "Lv2" appears
        // instead of reading it once.
        Assert.True(PlayUntil(() => body.m_arenaScoreBoardCharacters[0].m_uiExpBars.m_lvText.text == "Lv2", 10f));
        Assert.True(PlayUntil(() => Application.loadedLevelName == "Camp", 60f));
        Assert.Equal(130, save.GetSaveCharacter("002").m_experience);
        Assert.Equal(40, save.GetSaveCharacter("001").m_experience);
        Assert.True(save.Cash() >= 4);
    }

    [Fact]
    public void ALostFightShowsMissionFailedAndGoesBackToCampUnchanged()
    {
        CrossSceneVars.LineType = ChapterCollection.LineType.Main;
        // Main chapter 4, section 5 is opened with the starting team, and this test expects that
        // fight to be lost.
        CrossSceneVars.SelectChapter = 4;
        CrossSceneVars.SelectSection = 5;
        Open("Play");
        Assert.True(PlayUntil(() => Find<MissionFailed>() != null, 120f));
        // Once Mission Failed is up, the pause button is hidden.
        Assert.False(Find<Arena>().m_pauseButton.activeSelf);

        Assert.True(PlayUntil(() => Application.loadedLevelName == "Camp", 30f));
        SaveTrunk save = SLWiz.GetSave();
        // A loss leaves section progress at 1 and 002's experience at 0.
        Assert.Equal(1, save.m_sectionProgress);
        Assert.Equal(0, save.GetSaveCharacter("002").m_experience);
    }

    [Fact]
    public void AnAdvanceModeClearSavesItsRecordAndShowsTheRankBoard()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_hasSwitchToInstanceMode = true;
        save.m_advanceChapterProgress = 1;
        string[] team = { "001", "004", "006" };
        // Adds three characters, each with different values in two of the AddCharacter arguments,
        // built from the loop index; every character in the save is then given experience for
        // level 29.
        for (int i = 0; i < team.Length; i++) save.AddCharacter(team[i], 0, 1, 1, i * 3, i + 1, 1, null, null, null);
        foreach (SaveCharacter character in save.m_characterList) character.m_experience = (int)GameDef.RequireTotalExpForLevel(29);
        CrossSceneVars.Mode = SectionData.Mode.Advance;
        CrossSceneVars.SelectChapter = 1;
        CrossSceneVars.SelectSection = 1;
        Open("Play");
        UIArenaScoreBoardBody body = Find<LevelDirector>().m_arenaScoreBoard.m_scoreBoardBody;
        Assert.True(PlayUntil(() => body.m_rankBoard.activeSelf, 240f));
        // The record is read for the main line, chapter 1, index 0, while CrossSceneVars selected
        // section 1.
        SaveRecord record = save.GetRecord(ChapterCollection.LineType.Main, 1, 0);
        Assert.True(record.m_recordTime > 0);
        Assert.StartsWith("rank", body.m_arenaRankBoard.m_rank.m_rankSprite.spriteName);
        // Clearing with this team is expected to earn the NotAlone achievement and to move advance
        // section progress to 2 at Camp.
        Assert.True(save.m_earnedAchievement[(int)AriesGame.Achievement.NotAlone]);
        Assert.True(PlayUntil(() => Application.loadedLevelName == "Camp", 60f));
        Assert.Equal(2, save.m_advanceSectionProgress);
    }

    [Fact]
    public void ThePlayerPausesSpeedsUpCommandsCastsHealsAndRetreats()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_viewProgress = 1;
        save.m_tutorialFlags[3] = true;
        Open("Play");
        Arena arena = Find<Arena>();
        Assert.True(RunUntil(() => arena.GetPlayerUnits().Count == 1, 20f));
        Unit ryu = arena.GetPlayerUnits()[0];
        // Five seconds let the fight get going before the controls are tried.
        Run(5f);

        for (int i = 0; i < 2; i++)   // the back key twice pauses; once more resumes (the paused clock stands still)
        {
            Input.ReleaseKey(KeyCode.Escape);
            Run(0.1f);
        }
        // After two back-key releases the time scale is 0 and the pause menu is shown.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(arena.m_uiPauseMenu.activeSelf);
        Input.ReleaseKey(KeyCode.Escape);
        Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(arena.m_uiPauseMenu.activeSelf);
        // The speed button switches between 1.5 and 1, and the button sprite changes to match.
        arena.SendMessage("OnChangeSpeedButton");
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal("spdFast", arena.m_spdChangeBtnSprite.spriteName);
        arena.SendMessage("OnChangeSpeedButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("spdNormal", arena.m_spdChangeBtnSprite.spriteName);

        // Selecting the unit's team slot makes it the current selection, switches it to Manual
        // tactics and places the first action button set at the local origin.
        arena.m_uiTeamList.m_teamUnits[0].m_button.Press();
        Assert.Same(ryu, arena.m_uiTeamList.CurrentSelectingUnit());
        Assert.Equal(UnitDefine.UnitTacticType.Manual, ryu.TacticType());
        Assert.Equal(Vector3.zero, arena.m_uiActionButtonSet.m_unitActionButtons[0].transform.localPosition);
        Unit goblin = ryu.GetAllEnemies()[0];
        Input.Tap(UnityEngine.Object.FindObjectsOfType<UnitRef>().First(unitRef => unitRef.ContainUnit == goblin).collider);   // attack it
        arena.m_uiActionButtonSet.GetUISkillButton(0, 0).SendMessage("OnButtonPressed");
        // The skill press is expected to spend stamina right away, with no frame stepped in
        // between.
        Assert.False(ryu.IsStamFull());
        // The wait ends only when the unit targets the tapped goblin and both have lost HP.
        Assert.True(RunUntil(() => ryu.TargetUnit() == goblin && goblin.CurrentHP() < goblin.MaxHP() && ryu.CurrentHP() < ryu.MaxHP(), 20f));
        Input.Press(arena.collider, new Vector3(-100f, -65f, 0f));   // a touch on the ground: go there
        Run(0.1f);
        Input.Release();
        // A touch at (-100, -65) on the arena collider is expected to bring the unit to (-100,
        // 10).
        Assert.True(RunUntil(() => ryu.CurrentPosition() == new Vector2(-100, 10), 10f));

        int hp = ryu.CurrentHP();
        // The first combat item heals at once, and the carry count left is 7.
        arena.m_uiActionButtonSet.GetUICombatButton(0, 0).SendMessage("OnButtonPressed");
        Assert.True(ryu.CurrentHP() > hp);
        Assert.Equal(7, save.CombatItemCarryCount());
        // The count text is only refreshed in a later frame, hence the short run before it is
        // read.
        Run(0.1f);
        Assert.Equal("7", arena.m_uiActionButtonSet.GetUICombatButton(0, 0).m_itemCountText.text);

        // A retreat goes back to Camp, restores a time scale of 1 and leaves section progress at
        // 1.
        arena.SendMessage("OnRetreatButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "Camp", 10f));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, save.m_sectionProgress);
    }
}
