// The boot scene, the Title scene and the camp (start and actions), through the game's own classes
// as the host opens and taps them.
using System.Linq;
using Com.Misatix;
using UnityEngine;
using Xunit;

public class TitleCampTests : GameTest
{
    // The save at that progress, every tutorial seen (a tutorial waits for its own tap).
    static SaveTrunk Progress(int chapter, int section)
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_chapterProgress = chapter;
        save.m_sectionProgress = section;
        save.SaveNormalProgress();
        for (int i = 0; i < save.m_tutorialFlags.Length; i++) save.m_tutorialFlags[i] = true;
        save.SaveTutorialProgress();
        return save;
    }

    // The camp is open once it takes taps (Camp.Initial).
    static bool CampOpen()
    {
        // The null check comes first, so the collider is read only once a Camp exists.
        return Find<Camp>() != null && Find<Camp>().collider.enabled;
    }

    // Opens the camp as the editor's Play button does.
    static Camp OpenCamp()
    {
        Open("Camp");
        // The test fails if the camp is not taking taps within 10 seconds.
        Assert.True(RunUntil(CampOpen, 10f));
        return Find<Camp>();
    }

    // A finger on the NPC: the camp walks to it and it speaks its first line.
    static void TapAndListen(NPC npc)
    {
        Input.Tap(npc.collider);
        // The NPC's line bubble must show within 3 seconds of the tap.
        Assert.True(RunUntil(() => npc.m_lineBubble.activeSelf, 3f));
    }

    [Fact]
    public void BootPlaysTheLogoGoesToTitleThenLoadsTheCamp()
    {
        Open(Scenes.Boot);
        LogoAni logo = Find<LogoAni>();
        // The animations and sprites are captured now, so they can still be checked after the
        // scene loads further down.
        Animation logoAnimation = logo.animation;
        tk2dBaseSprite logoSprite = logo.m_logoSpriteFader.GetComponent<tk2dBaseSprite>(), uniSprite = logo.m_uniLogoSpriteFader.GetComponent<tk2dBaseSprite>();
        Animation blackScreen = GameWiz.instance.m_blackScreen.animation;
        // On a first launch, the language dialog appearing marks that the Title scene has been
        // reached.
        Assert.True(RunUntil(() => Find<LangSelectDialog>() != null, 15f));
        Run(3f);   // the title's ad, on the title
        // By now the only request sent is the title's ad call.
        Assert.Equal(new[] { "showAD: no ad shown" }, PersistentManager<AriesGame>.Instance.Requests);
        Assert.Equal("Logo", logoAnimation.LastPlayed);
        Assert.Equal(new[] { 0f, 1f }, new[] { logoSprite.color.a, uniSprite.color.a });   // LogoAni's fades ran
        // The log shows Empty loaded first and Title added on top of it.
        Assert.True(Logged("[Scene] LoadLevel Empty") && Logged("[Scene] LoadLevelAdditive Title"));
        Assert.Null(GameObject.Find("LogoCam"));   // SceneMageReady
        // The black screen played fade-out, fade-in and fade-out, in that order.
        Assert.Equal(new[] { "BlackScreenFadeOut", "BlackScreenFadeIn", "BlackScreenFadeOut" }, blackScreen.Played);

        // The message is sent just as the English button would send it.
        Find<LangSelectDialog>().SendMessage("OnEnBtn");
        // The Loading screen appears, then the camp opens and the Loading screen is gone. The
        // black screen ends faded out.
        Assert.True(RunUntil(() => Find<Loading>() != null, 3f));
        Assert.True(RunUntil(CampOpen, 10f));
        Assert.Null(Find<Loading>());
        Assert.Equal("BlackScreenFadeOut", blackScreen.LastPlayed);
    }

    [Fact]
    public void FirstLaunchSavesTheChosenLanguageAndSwitchesTheFonts()
    {
        Open("Title");
        // A label with a LabelLocalizer is made before the choice, so the font switch can be seen
        // on it.
        GameObject labelObject = new GameObject("Label");
        UILabel label = labelObject.AddComponent<UILabel>();
        labelObject.AddComponent<LabelLocalizer>();
        Assert.True(RunUntil(() => Find<LangSelectDialog>() != null, 10f));
        Find<LangSelectDialog>().SendMessage("OnJpnBtn");
        // The font has already switched right after the message, before any frame runs.
        Assert.Equal("jpn", label.trueTypeFont.name);
        // Clearing the cache shows that both the first-choice flag and the language were written
        // to storage.
        SLWiz.ClearCache();
        Assert.True(SLWiz.GetSave().m_hasDoneFirstTimeSelectLang);
        Assert.Equal(GameDef.Language.jpn, GameDef.UsingLanguage);
        Assert.True(RunUntil(() => Application.loadedLevelName == "Camp", 10f));
    }

    [Fact]
    public void LaterLaunchGoesStraightToTheCamp()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_hasDoneFirstTimeSelectLang = true;
        save.SaveHasDoneFirstTimeSelectLang();
        Open("Title");
        // The wait also ends if the dialog appears, so a wrong branch fails at once instead of
        // after the full 15 seconds.
        Assert.True(RunUntil(() => Find<LangSelectDialog>() != null || Application.loadedLevelName == "Camp", 15f));
        Assert.Equal("Camp", Application.loadedLevelName);
    }

    [Fact]
    public void CampStartsFromTheSave()
    {
        SaveTrunk save = Progress(2, 3);
        save.AddCash(1234);
        save.m_lastPlayedLineType = ChapterCollection.LineType.Main;
        save.m_lastPlayedChapter = 1;
        save.m_lastPlayedSection = 4;
        save.SaveLastPlayedLevel();
        // Sub-line index 0 at 6 is treated as sub-line A done.
        save.m_subLineProgress[0] = 6;
        save.SaveNormalSubLineProgresses();

        Camp camp = OpenCamp();
        // A fresh save starts with 0 cash, so the label shows exactly the 1234 that was added.
        Assert.Equal("1234", camp.m_cashDisplay.m_cashLabel.text);
        Assert.Equal("zs_cave", camp.m_campBGLayer1[1].spriteName);   // 1-4 was played in the cave
        Assert.Equal("zs_cave_B", camp.m_campBGLayer2_B[0].spriteName);
        // Chapter 2's camp; 006 joins by the sub-line A patch only after the NPCs are set up
        Assert.Equal(new[] { "002", "004", "001", "", "Board", "UFO02", "Trader", "", "Storage", "BuddyCollection" }, camp.m_NPCs.Select(npc => npc.ID()));
        Assert.True(save.CharacterExist("006"));
        Assert.Equal("UFO02_a", camp.m_UFO02.ID());
        // The flag is shown while the first jizo stays hidden, because only sub-line A was
        // advanced.
        Assert.True(camp.m_flagObject.gameObject.activeSelf);
        Assert.False(camp.m_jizos[0].activeSelf);
        Assert.True(RunUntil(() => save.m_earnedAchievement[0], 2f));   // chapter 1 is done
        // The main music channel is playing a clip whose name starts with "camp".
        Assert.StartsWith("camp", Ekho.m_audioSourceMainBGMChannel.clip.name);
    }

    [Fact]
    public void NewChapterShowsItsTitleThenItsPlotThenOpensTheCamp()
    {
        // Section 0 of chapter 1 is the state in which the camp shows the chapter title first.
        SaveTrunk save = Progress(1, 0);
        Open("Camp");
        Assert.True(RunUntil(() => Find<ChapterTitle>() != null, 10f));
        ChapterTitle title = Find<ChapterTitle>();
        // The number, title and English title sprites are named "1_1", "1_2" and "1_3".
        Assert.Equal(new[] { "1_1", "1_2", "1_3" }, new[] { title.m_chapterNum.spriteName, title.m_chapterTitle.spriteName, title.m_chapterTitleEn.spriteName });
        Assert.True(RunUntil(() => Find<PlotDialogue>() != null, 6f));
        Assert.Null(Find<ChapterTitle>());
        // The loop taps Continue once a second, at most 30 times, and stops as soon as the plot
        // dialogue is gone.
        for (int i = 0; i < 30 && Find<PlotDialogue>() != null; i++)
        {
            Find<PlotDialogue>().SendMessage("OnContinueButton");
            Run(1f);
        }
        Assert.True(RunUntil(CampOpen, 3f));
        // Playing the plot moves the section on from 0 to 1.
        Assert.Equal(1, save.m_sectionProgress);
    }

    [Fact]
    public void FinishedMainLineOpensTheAdvanceCamp()
    {
        // Chapter 8 is past the last main chapter. All four sub-lines are finished, and advance
        // section 0 is saved.
        SaveTrunk save = Progress(8, 0);
        for (int i = 0; i < 4; i++) save.m_subLineProgress[i] = 6;
        save.m_advanceSectionProgress = 0;
        save.SaveAdvanceProgress();

        Camp camp = OpenCamp();
        Assert.Equal(1, save.m_sectionProgress);          // no chapter title after the last chapter
        Assert.Equal(1, save.m_advanceSectionProgress);   // the advance mode opens
        // Papa and Shuten take the IDs "Papa_0" and "012_a".
        Assert.Equal(new[] { "Papa_0", "012_a" }, new[] { camp.m_Papa.ID(), camp.m_Shuten.ID() });
        Assert.Equal(new[] { "Board", "Storage", "BuddyCollection" }, new[] { camp.m_NPCs[4].ID(), camp.m_NPCs[8].ID(), camp.m_NPCs[9].ID() });
        // Every NPC slot not checked above carries the "_a" suffix.
        Assert.All(new[] { 0, 1, 2, 3, 5, 6 }, i => Assert.EndsWith("_a", camp.m_NPCs[i].ID()));
        Assert.True(camp.m_jizos.All(jizo => jizo.activeSelf));   // sub-lines B and C done
        Assert.True(save.CharacterExist("012"));                   // sub-line D done
        TapAndListen(camp.m_NPCs.First(npc => npc.ID() == "002_a"));   // Ryu opens the map at the last section
        // Each check taps the line trigger again, until the map shows or 5 seconds pass.
        Assert.True(RunUntil(() => { Input.Tap(camp.m_npcLineTrigger.collider); return Find<UIMapBody>() != null; }, 5f));
        Run(1f);
        Assert.Equal("7-5", Find<UIMapBody>().m_sectionLabel.text);
    }

    [Fact]
    public void TalkingToAnNPCShowsItsLinesOneAfterAnother()
    {
        Progress(1, 1);
        Camp camp = OpenCamp();
        // Pressing the camp's ground at x = 60 makes the camp mover reach exactly 60 within a
        // second.
        Input.Press(camp.collider, new Vector3(60f, 0f, 0f));   // the ground: the camp walks there
        Input.Release();
        Assert.True(RunUntil(() => camp.m_campMover.transform.position.x == 60f, 1f));

        NPC kit = camp.m_NPCs[2];
        Assert.Equal("001", kit.ID());
        TapAndListen(kit);
        // Tapping Kit brings the camp mover back to x = 0.
        Assert.Equal(0f, camp.m_campMover.transform.position.x);
        Assert.Equal("I keep my arrows sharp and my eyes open.", kit.m_lineLabel.text);
        // The first NPC's tag is hidden during the talk and shows again once the talk ends.
        Assert.False(camp.m_NPCs[0].m_tag.activeSelf);
        // the tap did nothing else: no dialog, no shop, no more-games page, no second camp
        Assert.Null(Find<SelectDialog>());
        Assert.Null(camp.m_shop.animation.LastPlayed);
        Assert.Empty(PersistentManager<AriesGame>.Instance.Requests);
        Assert.Single(Object.FindObjectsOfType<Camp>());

        // The first tap on the trigger closes Kit's bubble and shows the reply on the camp mover's
        // bubble.
        Input.Tap(camp.m_npcLineTrigger.collider);
        Run(0.1f);
        Assert.False(kit.m_lineBubble.activeSelf);
        Assert.Equal("Good to have you along.", camp.m_campMover.m_lineLabel.text);
        // The second tap ends the talk: the trigger and the bubble close.
        Input.Tap(camp.m_npcLineTrigger.collider);
        Run(0.1f);
        Assert.False(camp.m_npcLineTrigger.activeSelf);
        Assert.False(camp.m_campMover.m_lineBubble.activeSelf);
        Assert.True(camp.m_NPCs[0].m_tag.activeSelf);
    }

    [Fact]
    public void PapaSwitchesBetweenStoryAndAdvanceMode()
    {
        SaveTrunk save = Progress(1, 1);
        Camp camp = OpenCamp();
        camp.OpenUI(NPCData.ActType.SwitchAdvance);
        Assert.Equal("Switch to the advance mode? The enemies will be much stronger.", Find<SelectDialog>().m_displayText.text);
        // The left button declines, so the mode flag stays false.
        Find<SelectDialog>().SendMessage("OnLeftButton");
        Run(0.5f);
        Assert.False(save.m_hasSwitchToInstanceMode);

        camp.OpenUI(NPCData.ActType.SwitchAdvance);
        // The right button accepts, and 1 is stored under "0_hasSwitchToInstanceMode".
        Find<SelectDialog>().SendMessage("OnRightButton");
        Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("0_hasSwitchToInstanceMode"));

        // Once switched, the same UI asks about the story mode instead.
        camp.OpenUI(NPCData.ActType.SwitchAdvance);
        Assert.Equal("Switch back to the story mode?", Find<SelectDialog>().m_displayText.text);
        // Switching back stores 0 at once, before any frame runs.
        Find<SelectDialog>().SendMessage("OnRightButton");
        Assert.Equal(0, PlayerPrefs.GetInt("0_hasSwitchToInstanceMode"));
    }

    [Fact]
    public void TheBackKeyAsksBackToTitleOnceAndToLeaveTwice_QuitsOnlyOnYes()
    {
        Progress(0, 1);
        OpenCamp();
        Run(0.5f);
        // After one release, the test waits 0.6 seconds. In the second case, the two releases come
        // 0.1 seconds apart, so only the gap between releases separates the two questions here.
        Input.ReleaseKey(KeyCode.Escape);   // once: back to the title?
        Run(0.6f);
        Assert.Equal("Go back to the title screen?", Find<SelectDialog>().m_displayText.text);
        Find<SelectDialog>().SendMessage("OnLeftButton");
        Run(0.5f);
        for (int i = 0; i < 2; i++)   // twice quickly: leave the game?
        {
            Input.ReleaseKey(KeyCode.Escape);
            Run(0.1f);
        }
        Assert.Equal("Leave the game?", Find<SelectDialog>().m_displayText.text);
        // Answering No leaves the game running.
        Find<SelectDialog>().SendMessage("OnLeftButton");
        Run(0.5f);
        Assert.False(PlayerLoop.QuitRequested);
        for (int i = 0; i < 2; i++)
        {
            Input.ReleaseKey(KeyCode.Escape);
            Run(0.1f);
        }
        // Answering Yes to the same question requests the quit.
        Find<SelectDialog>().SendMessage("OnRightButton");
        Assert.True(PlayerLoop.QuitRequested);
    }

    [Fact]
    public void TappingTheTentAsksThenGoesBackToTitle()
    {
        // The flag is set on the save that GetSave returns, so the return to Title skips the
        // language choice.
        Progress(0, 1).m_hasDoneFirstTimeSelectLang = true;
        Camp camp = OpenCamp();
        Input.Tap(camp.m_tent.collider);
        Run(0.1f);
        Assert.Equal("Go back to the title screen?", Find<SelectDialog>().m_displayText.text);
        Find<SelectDialog>().SendMessage("OnRightButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "Title", 5f));
        // Title moves straight on to the camp, and no Loading object is left behind.
        Assert.True(RunUntil(CampOpen, 15f));   // the language was chosen before
        Assert.Empty(Object.FindObjectsOfType<Loading>());
    }

    [Fact]
    public void MapPlaysTheChosenSection()
    {
        SaveTrunk save = Progress(1, 3);
        // Every sub-line is set to 0 and saved, so the map has no sub-line to show.
        save.m_subLineProgress = new int[4];   // no sub line opened
        save.SaveNormalSubLineProgresses();
        Camp camp = OpenCamp();
        TapAndListen(camp.m_NPCs[0]);   // Ryu's line, then the map he opens
        Assert.Equal("Ready to head out? Let us look at the map.", camp.m_NPCs[0].m_lineLabel.text);
        Input.Tap(camp.m_npcLineTrigger.collider);
        Assert.True(RunUntil(() => Find<UIMapBody>() != null, 3f));
        UIMapBody map = Find<UIMapBody>();
        // The map opens at the current section, 1-3.
        Assert.Equal("1-3", map.m_sectionLabel.text);
        Run(0.5f);
        // The sub-line tab is empty, and the Play button does nothing there.
        map.SendMessage("OnSubLineButton");   // nothing shown, nothing to play
        Assert.Equal("", map.m_sectionLabel.text);
        map.SendMessage("OnPlayButton");
        map.SendMessage("OnMainLineButton");
        Assert.Equal("1-3", map.m_sectionLabel.text);
        // Prev steps back one section, from 1-3 to 1-2.
        map.SendMessage("OnPrevButton");
        Assert.Equal("1-2", map.m_sectionLabel.text);
        map.SendMessage("OnPlayButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "Play", 5f));
        // The chosen mode, chapter and section pass to the Play scene through CrossSceneVars, and
        // section 2 is saved as the last one played.
        Assert.Equal(SectionData.Mode.Story, CrossSceneVars.Mode);
        Assert.Equal(new[] { 1, 2 }, new[] { CrossSceneVars.SelectChapter, CrossSceneVars.SelectSection });
        Assert.Equal(2, save.m_lastPlayedSection);
    }

    [Fact]
    public void JukeboxPlaysTheChosenMusic()
    {
        Progress(1, 2);
        Camp camp = OpenCamp();
        camp.OpenUI(NPCData.ActType.Jukebox);
        Assert.True(RunUntil(() => Find<UIJukeboxBody>() != null, 3f));
        UIJukeboxBody jukebox = Find<UIJukeboxBody>();
        // The jukebox opens on the first camp track.
        Assert.Equal("campDayBGM1", jukebox.m_trackLabel.text);
        Run(0.5f);
        jukebox.SendMessage("OnPrevButton");   // wraps round to the music of the last section cleared
        Assert.Equal("battle02", jukebox.m_trackLabel.text);   // 1-1's (0-1 and 0-2 play battle01)
        // There are 6 tracks at this progress, and Prev from the first track lands on the sixth.
        Assert.Equal("6/6", jukebox.m_trackNumLabel.text);
        jukebox.SendMessage("OnPlayButton");
        // Pressing Play puts the chosen track on the main music channel.
        Assert.Equal("battle02", Ekho.m_audioSourceMainBGMChannel.clip.name);
    }

    [Fact]
    public void MoreGamesAndShopButtonsOpenThePageAndTheShop()
    {
        // This camp opens on the fresh save, with no progress set.
        Camp camp = OpenCamp();
        MoregameButton button = Find<MoregameButton>();
        Assert.True(button.flagobj.activeSelf);   // not opened today

        // Tapping the button sends one request, hides its flag and stores today's day of the year.
        Input.Tap(button.collider);
        Run(0.1f);
        Assert.Equal(new[] { "showMoregame lpzx: nothing shown" }, PersistentManager<AriesGame>.Instance.Requests);
        Assert.False(button.flagobj.activeSelf);
        Assert.Equal(System.DateTime.Now.DayOfYear, PlayerPrefs.GetInt("dayofyear"));
        // The second button sends its own request, and the shop stays closed.
        Input.Tap(Find<MoregameButton2>().collider);
        Run(0.1f);
        Assert.Equal("showMoregame gdyx: nothing shown", PersistentManager<AriesGame>.Instance.Requests.Last());
        Assert.Null(camp.m_shop.animation.LastPlayed);

        // The shop slides in and hides the first NPC's tag. It sends no request, since the count
        // stays at 2, and opens no dialog.
        Input.Tap(Find<ShopButton>().collider);
        Run(0.1f);
        Assert.Equal("SlidInScroll", camp.m_shop.animation.LastPlayed);
        Assert.False(camp.m_NPCs[0].m_tag.activeSelf);
        Assert.Equal(2, PersistentManager<AriesGame>.Instance.Requests.Count);
        Assert.Null(Find<SelectDialog>());
    }
}
