/*
 * Runs one battle level from start to finish. Preload picks the story or advance wave list and
 * loads each enemy's sprite, Play may show an opening plot, and InitializeLevel sets stage, time
 * of day and weather, places the sorted party and marches the first wave. Arena callbacks
 * registered in Awake then drive the wave loop (march finish, optional plot and tutorial, fight,
 * result), with Invoke delays spacing each step. After the last wave the party assembles, the
 * score board shows, progress is saved and the finish delegate reports true; a loss or retreat
 * reports false. m_currentEnemyWave, m_st and m_plotDialogue are shared by every step, so the
 * calls must follow this order.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class LevelDirector : MonoBehaviour
{
    /// <summary>
    /// Called with true when all waves are cleared and the end flow finishes, and with false after
    /// a loss or an instant retreat.
    /// </summary>
    public delegate void LevelFinishDelegate(bool win);

    public Stage m_stage;
    /// <summary>
    /// Hour used for lighting in place of the clock or forced night whenever m_useTestTime is set.
    /// </summary>
    public int m_testTime = 8;

    [HideInInspector]
    public Arena m_arena;

    PlotDialogue m_plotDialogue;
    public UIArenaScoreBoard m_arenaScoreBoard;
    MissionFailed m_missionFailed;

    public GameObject m_blackScreen;

    public GameObject m_stageLight;

    public UILabel m_waveLabel;

    ChapterCollection.LineType m_lineType;
    SectionData m_sectionData;
    int m_chapterNum;
    int m_sectionNum;
    SectionData.Mode m_mode;
    SaveTrunk m_st;

    bool m_scrollStage = false;

    /// <summary>
    /// Holds either the section's story waves or its advance-mode waves, chosen in Preload; all
    /// wave code indexes it with m_currentEnemyWave.
    /// </summary>
    List<SectionWaveData> m_usingWaveList = new List<SectionWaveData>();

    /// <summary>
    /// Index of the wave now in play, reset to 0 in InitializeLevel and advanced only in
    /// CheckWaveEnd.
    /// </summary>
    int m_currentEnemyWave = 0;

    public bool m_useTestTime = false;

    [HideInInspector]
    public  CrashMaker m_crashMaker;

    LevelFinishDelegate m_levelFinishDelegate;

    /// <summary>
    /// Registers the arena callbacks that carry the level from one step to the next; m_arena must
    /// already be set when Awake runs, or these calls throw.
    /// </summary>
    void Awake()
    {
        m_arena.SetMarchFinishDelegate(OnArenaMarchFinish);
        m_arena.SetArenaResultDelegate(OnFightResult);
        m_arena.SetFormUpFinishDelegate(OnFormUpFinish);
        m_arena.SetAssembleFinishDelegate(OnAssembleFinish);
    }

    /// <summary>
    /// Driven by the caller each frame rather than by Update; it advances the arena and, while
    /// units march or form up, scrolls the stage.
    /// </summary>
    public void Run(float deltaTime)
    {
        m_arena.Run(deltaTime);

        if (m_scrollStage)
        {
            // The offset falls by about 40.1 per second, so a 0.5 s step shifts it by about
            // -20.06.
            m_stage.ShiftOffset(deltaTime * -40.1111f);
        }
    }

    public void SetLevelFinishDelegate(LevelFinishDelegate levelFinishDelegate)
    {
        m_levelFinishDelegate = levelFinishDelegate;
    }

    /// <summary>
    /// Must run before Play, since it stores the level identity and the wave list that every later
    /// step reads.
    /// </summary>
    public void Preload(ChapterCollection.LineType lineType, SectionData sectionData, int chapter, int section, SectionData.Mode mode)
    {
        Hermes.PreloadSkillDataCollection();
        Hermes.PreloadUnitDataCollection();

        m_lineType = lineType;

        m_sectionData = sectionData;
        m_chapterNum = chapter;
        m_sectionNum = section;        
        m_mode = mode;

        if (m_mode == SectionData.Mode.Story)
        {
            m_usingWaveList = m_sectionData.m_waveList;
        }
        else
        {
            m_usingWaveList = m_sectionData.m_advanceModeWaveList;
        }

        // Collects each mob ID once across all waves, so a character that appears in three waves
        // is loaded only once.
        List<string> allCharacter = new List<string>();

        for (int i = 0; i < m_usingWaveList.Count; ++i)
        {
            foreach (SectionMobData mob in m_usingWaveList[i].m_mobList)
            {
                if (!allCharacter.Contains(mob.m_ID))
                {
                    allCharacter.Add(mob.m_ID);
                }
            }
        }

        foreach (string characterID in allCharacter)
        {
            // The loaded asset is not kept here; the call only brings the sprite in before the
            // battle begins.
            Resources.Load(ResourcePath.CharacterAniSpritePath + characterID);
        }
    }

    /// <summary>
    /// Once section data exists, every path reaches OnPlotDialogueFinish, either at once or through
    /// the dialogue's callback. The opening plot plays only in story mode, on the newest section,
    /// when IsNormalProgressViewed reports false and the section names a plot.
    /// </summary>
    public void Play()
    {
        if (m_sectionData != null)
        {
            // m_st is first set here and later steps read it, so Play must run before any of them.
            m_st = SLWiz.GetSave();

            if (m_mode == SectionData.Mode.Story)
            {
               if ( m_st.IsNewestNormalProgress(m_lineType, m_chapterNum, m_sectionNum))
                {
                    if (m_st.IsNormalProgressViewed(m_lineType, m_chapterNum) == false)
                    {
                        if (!string.IsNullOrEmpty(m_sectionData.m_sectionPlotID))
                        {
                            GameObject plotObject = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "PlotDialogue")) as GameObject;
                            m_plotDialogue = plotObject.GetComponent<PlotDialogue>();

                            // If the dialogue does not start, the flow continues at once instead
                            // of waiting for a callback that would never come.
                            if (m_plotDialogue.Play(m_sectionData.m_sectionPlotID, OnPlotDialogueFinish) == false)
                            {
                                OnPlotDialogueFinish();
                            }                         
                        }
                        else
                        {
                            OnPlotDialogueFinish();
                        }
                    }

                    else
                    {
                        OnPlotDialogueFinish();
                    }
                }

               else
               {
                   OnPlotDialogueFinish();
               }
            }

            else
            {
                OnPlotDialogueFinish();
            }
        }       
    }

    /// <summary>
    /// Hours 18 and up and below 6 count as night: hour 5 turns the stage light on and emo off,
    /// while hour 6 turns the light off and emo on.
    /// </summary>
    public void SetTimeAmbient(int hour)
    {
        AmbientSetter.SetTimeAmbient(hour);

        if (hour >= 18 || hour < 6)
        {
            m_stageLight.SetActive(true);
            m_arena.SetUseEmo(false);
        }
        else
        {
            m_stageLight.SetActive(false);
            m_arena.SetUseEmo(true);
        }
    }

    /// <summary>
    /// Shows only the stage of the given section, without touching the loaded level state.
    /// </summary>
    public void SetStage(ChapterCollection.LineType lineType, int chapter, int section)
    {
        SectionData sectionData = Hermes.GetSectionData(lineType, chapter, section);
        m_stage.SetStage(sectionData.m_stageID);
    }

    /// <summary>
    /// Also reached with no dialogue created, so the destroy step is guarded by the null check.
    /// </summary>
    public void OnPlotDialogueFinish()
    {
        if (m_plotDialogue != null)
        {
            Destroy(m_plotDialogue.gameObject);
            m_plotDialogue = null;

			Resources.UnloadUnusedAssets();
        }

        // When this is the save's current chapter and section and its view progress is still 0, it
        // is set to 1 and saved.
        if (m_st.m_chapterProgress == m_chapterNum && m_st.m_sectionProgress == m_sectionNum)
        {
            if (m_st.m_viewProgress == 0)
            {
                m_st.m_viewProgress = 1;
                m_st.SaveNormalProgress();
            }
        }

        // InitializeLevel is called by name after 0.2 s; renaming that method breaks this call
        // without a compile error.
        Invoke("InitializeLevel", 0.2f);
    }

   void InitializeLevel()
    { 
		Resources.UnloadUnusedAssets();

        m_stage.SetStage(m_sectionData.m_stageID);
        // Forced night uses hour 0 (or the test hour) and gives the weather 0; otherwise the real
        // clock hour feeds both, with the test hour overriding only the lighting.
        if (m_sectionData.m_forceNightTime)
        {
            if (m_useTestTime)
            {
                SetTimeAmbient(m_testTime);
            }
            else
            {
                SetTimeAmbient(0);
            }

            Weather.Create(m_sectionData, 0);
        }
        else
        {

            DateTime now = DateTime.Now;

            if (m_useTestTime)
            {
                SetTimeAmbient(m_testTime);
            }
            else
            {
                SetTimeAmbient(now.Hour);
            }

            Weather.Create(m_sectionData, now.Hour);

        }
       
        m_arena.StartBattle(m_st, m_mode);
        m_waveLabel.gameObject.SetActive(true);

        // Party members are gathered in two passes over orders 0 to 4: first those with tactics 1
        // or 2, then those with tactics 0. A tactics-0 member at order 0 therefore comes after a
        // tactics-2 member at order 1. Members with an order outside 0 to 4, or with any other
        // tactics value, are not added.
        List<SaveCharacter> sortedCharacter = new List<SaveCharacter>();

        for (int i = 0; i <= 4; ++i)
        {
            for (int j = 0; j < m_st.m_characterList.Count; ++j)
            {
                if (m_st.m_characterList[j].m_arenaPartyOrder == i)
                {
                    if (m_st.m_characterList[j].m_tactics == 1 || m_st.m_characterList[j].m_tactics == 2)
                    {
                        sortedCharacter.Add(m_st.m_characterList[j]);
                    }
                }
            }
        }

        for (int i = 0; i <= 4; ++i)
        {
            for (int j = 0; j < m_st.m_characterList.Count; ++j)
            {
                if (m_st.m_characterList[j].m_arenaPartyOrder == i)
                {
                    if (m_st.m_characterList[j].m_tactics == 0)
                    {
                        sortedCharacter.Add(m_st.m_characterList[j]);
                    }
                }
            }
        }

        // Units enter the arena in that sorted order, with level derived from experience and the
        // save's current formation type.
        for (int i = 0; i < sortedCharacter.Count; ++i)
        {
            m_arena.AddPlayerUnit(sortedCharacter[i].m_unitID, 
                                  GameDef.CurrentLevelByExp(sortedCharacter[i].m_experience), 
                                  sortedCharacter[i].m_arenaFormationPos, 
                                  (UnitDefine.UnitTacticType)sortedCharacter[i].m_tactics,
                                  sortedCharacter[i].m_skillALevel, sortedCharacter[i].m_skillBLevel, //skill level
                                  sortedCharacter[i].WeaponID(), sortedCharacter[i].WeaponAdditionID(), //weapon related
                                  sortedCharacter[i].ArmorID(), sortedCharacter[i].ArmorAdditionID(), //armor related
                                  sortedCharacter[i].TrinketID(), sortedCharacter[i].TrinketAdditionID(), //trinket related
                                  m_st.m_usingFormationType);
        }

        // Every time the level initializes, it starts from the first wave.
        m_currentEnemyWave = 0;

        LoadWaveEnemies();

        m_arena.ShowTeamList();
        // Marching ends in OnArenaMarchFinish through the delegate registered in Awake, and stage
        // scrolling lasts until then.
        m_arena.MarchAllUnit();
        m_scrollStage = true;

        m_blackScreen.animation.Play("BlackScreenFadeOut");

        Ekho.PlayMusic(m_sectionData.m_sectionBGM);

        BattleStatistic.Clear();
    }

    /// <summary>
    /// Spawns the current wave's mobs and updates the wave label, e.g. "1/3" for the first of three
    /// waves.
    /// </summary>
    void LoadWaveEnemies()
    {
        m_waveLabel.text = (m_currentEnemyWave + 1).ToString() + "/" + m_usingWaveList.Count.ToString();

        bool isNewestProgress = false;

        if (m_mode == SectionData.Mode.Story)
        {
            isNewestProgress = m_st.IsNewestNormalProgress(m_lineType, m_chapterNum, m_sectionNum);
        }
        else
        {
            isNewestProgress = false;
        }

        if (m_mode == SectionData.Mode.Story)
        {
            // In story mode, a section level from 1 to GameDef.MaxLevel overrides each mob's own
            // level. Either value is passed minus one, so a section level of 10 gives 9 for every
            // mob.
            if (m_sectionData.m_sectionLevel > 0 && m_sectionData.m_sectionLevel <= GameDef.MaxLevel)
            {
                foreach (SectionMobData mob in m_usingWaveList[m_currentEnemyWave].m_mobList)
                {
                    m_arena.AddEnemyUnitAtMarchingDistance(mob.m_ID, m_sectionData.m_sectionLevel - 1, mob.m_position, isNewestProgress);
                }
            }
            else
            {
                foreach (SectionMobData mob in m_usingWaveList[m_currentEnemyWave].m_mobList)
                {
                    m_arena.AddEnemyUnitAtMarchingDistance(mob.m_ID, mob.m_level - 1, mob.m_position, isNewestProgress);
                }
            }
        }
        else
        {
            foreach (SectionMobData mob in m_usingWaveList[m_currentEnemyWave].m_mobList)
            {
                // Advance mode passes 29 for every mob, ignoring both section and mob levels, and
                // never marks the spawn as newest progress.
                m_arena.AddEnemyUnitAtMarchingDistance(mob.m_ID, 29, mob.m_position, isNewestProgress);
            }
        }
    }

    /// <summary>
    /// Ends scrolling, then on the newest section plays the wave's plot before the tutorial check;
    /// every other path goes to the tutorial check directly.
    /// </summary>
    void OnArenaMarchFinish()
    {
        m_scrollStage = false;

        if (m_st.IsNewestNormalProgress(m_lineType, m_chapterNum, m_sectionNum))
        {
            if (!string.IsNullOrEmpty(m_usingWaveList[m_currentEnemyWave].m_wavePlotID))
            {
                // Units take their standby attack pose while the dialogue runs.
                m_arena.AtkStdAllUnit();
                GameObject plotObject = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "PlotDialogue")) as GameObject;
                m_plotDialogue = plotObject.GetComponent<PlotDialogue>();

                if (m_plotDialogue.Play(m_usingWaveList[m_currentEnemyWave].m_wavePlotID, CheckTutorial) == false)
                {
                    CheckTutorial();
                }
            }
            else
            {
                CheckTutorial();
            }
        }
        else
        {
            CheckTutorial();
        }
    }

    /// <summary>
    /// Any wave tutorial number other than -1 and below 64 is tried. If that tutorial runs, the
    /// fight does not start here and units hold their standby pose; otherwise the fight starts at
    /// once.
    /// </summary>
    void CheckTutorial()
    {
        if (m_usingWaveList[m_currentEnemyWave].m_waveTutoNum != -1 &&
            m_usingWaveList[m_currentEnemyWave].m_waveTutoNum < 64)
        {
            if (TutoHelper.CheckAndRunTutorial(m_usingWaveList[m_currentEnemyWave].m_waveTutoNum) == false)
            {
                StartFight();
            }
            else
            {
                m_arena.AtkStdAllUnit();
            }
        }
        else
        {
            StartFight();
        }
    }

    /// <summary>
    /// Public so a finished tutorial can start the fight; it also removes any wave plot left from
    /// OnArenaMarchFinish.
    /// </summary>
    public void StartFight()
    {
        if (m_plotDialogue != null)
        {
            Destroy(m_plotDialogue.gameObject);
            m_plotDialogue = null;

			Resources.UnloadUnusedAssets();
        }

        //play BGM for wave here
        Ekho.PlayMusic(m_usingWaveList[m_currentEnemyWave].m_waveBGM);
        m_arena.Fight();
    }

    /// <summary>
    /// A win on the last wave (e.g. index 2 of 3 waves, since 3 &lt;= 2 + 1) adds slow motion, a
    /// white-out and the slow-motion sound before the normal win path. A loss shows the failure
    /// screen after 1.5 s.
    /// </summary>
    void OnFightResult(bool win)
    {
        if (win)
        {
            if (m_usingWaveList.Count <= m_currentEnemyWave + 1)
            {
                Ekho.StopMusic(true);

                TheStar.ExecuteSlowMotion();
                ParticleKeeper.ShowParticle("StageClearWhiteOut");

				SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
				Ekho.PlaySound(soundSpecific.m_slowMoSE);
            }

            m_arena.StandBy();
            OnFightWin();
        }

        else
        {
            Invoke("ShowMissionFailed", 1.5f);
        }
    }

    /// <summary>
    /// The wave-end tutorial at 1.0 s runs before CheckWaveEnd at 1.5 s moves m_currentEnemyWave,
    /// so it reads the wave just won.
    /// </summary>
    void OnFightWin()
    {
        Invoke("CheckWaveEndTutorial", 1.0f);
        Invoke("CheckWaveEnd", 1.5f);
    }

    /// <summary>
    /// With waves left, it advances the index and re-forms the party after 1 s, which leads through
    /// OnFormUpFinish to the next march. On the last wave it stops music and assembles the party
    /// after 1.5 s. Both paths clear player debuffs after 0.5 s.
    /// </summary>
    public void CheckWaveEnd()
    {
        if (m_usingWaveList.Count > m_currentEnemyWave + 1)
        {
            m_currentEnemyWave++;

            Invoke("ClearAllPlayerDebuff", 0.5f);
            Invoke("FormUpPlayerUnit", 1.0f);            
        }

        else
        {
            Ekho.StopMusic(true);

            Invoke("ClearAllPlayerDebuff", 0.5f);
            Invoke("AssemblePlayerUnit", 1.5f);
        }
    }

    void CheckWaveEndTutorial()
    {
        if (m_usingWaveList[m_currentEnemyWave].m_waveEndTutoNum != -1)
        {
            TutoHelper.CheckAndRunTutorial(m_usingWaveList[m_currentEnemyWave].m_waveEndTutoNum);
        }
    }

    /// <summary>
    /// Tears down the battle UI; the null check keeps a second call from creating a second failure
    /// screen or replaying the lose sound.
    /// </summary>
    void ShowMissionFailed()
    {
        Ekho.StopMusic(false);

        m_arena.HideAllUnitHealthBar();

        m_arena.HidePauseButton();
        m_arena.EndBattle();
        m_waveLabel.gameObject.SetActive(false);

        if (m_missionFailed == null)
        {
            m_missionFailed = (Instantiate(Resources.Load(ResourcePath.MissionFailedObject)) as GameObject).GetComponent<MissionFailed>();
            m_missionFailed.Play(OnMissionFailedPress);

			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_loseSE);
        }
    }

    /// <summary>
    /// Reached from the failure screen's button; resets stage, weather and arena before reporting a
    /// loss.
    /// </summary>
    void OnMissionFailedPress()
    {
        m_stage.Reset();
        Weather.Stop();

        m_arena.CleanUp();
        m_blackScreen.animation.Play("BlackScreenFadeIn");

        m_levelFinishDelegate(false);
    }

    /// <summary>
    /// Stops music, resumes time and tears down the same way as a loss.
    /// </summary>
    public void InstantRetreat()
    {
        Ekho.StopMusic(true);
        TheStar.ResumeTime();

        m_stage.Reset();
        Weather.Stop();

        m_arena.CleanUp();
        m_blackScreen.animation.Play("BlackScreenFadeIn");

        m_levelFinishDelegate(false);
    }

    public void ClearAllPlayerDebuff()
    {
        m_arena.ClearAllPlayerDebuff();
    }

    /// <summary>
    /// Scrolls the stage again while units form up; the arena then calls OnFormUpFinish.
    /// </summary>
    public void FormUpPlayerUnit()
    {
        BattleStatistic.ReportToDebugConsole();

        m_scrollStage = true;
        m_arena.FormUpPlayerUnit();
    }

    void OnFormUpFinish()
    {
        MarchNextWave();
    }

    /// <summary>
    /// LoadWaveEnemies reads m_currentEnemyWave, which CheckWaveEnd has already advanced.
    /// </summary>
    void MarchNextWave()
    {
        LoadWaveEnemies();

        m_arena.MarchAllUnit();
    }

    /// <summary>
    /// Ends the battle UI after the last wave; the arena then calls OnAssembleFinish.
    /// </summary>
    void AssemblePlayerUnit()
    {
		ParticleKeeper.ShowParticle("StageClear");

        m_arena.AssemblePlayerUnit();

        m_arena.HideAllUnitHealthBar();

        m_arena.HidePauseButton();
        m_arena.HideChangeSpeedButton();
        m_arena.SwitchBackToNormalSpeed();

        m_arena.EndBattle();

        m_waveLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the victory effect at 1 s and shows the score board at 2 s.
    /// </summary>
    void OnAssembleFinish()
    {
        Invoke("PlayAtkEnd", 1.0f);
        Invoke("ShowScoreBoard", 2.0f);

        Debug.Log("Result accumulated time: " + BattleStatistic.GetTotalAccumulateTime());
    }

    void OnBattleReportComplete(bool success)
    { 
    }

    void PlayAtkEnd()
    {
        m_arena.PlayAtkEnd();

		SoundSpecific soundSpecific = Hermes.GetSoundSpecific();

        // Section 5 on the newest progress plays the boss victory sound; every other clear plays
        // the normal one.
        if (m_sectionNum == 5 && m_st.IsNewestNormalProgress(m_lineType, m_chapterNum, m_sectionNum))
        {
            Ekho.PlaySound(soundSpecific.m_bossVictorySE);
        }

        else
        {
            Ekho.PlaySound(soundSpecific.m_victorySE);
        }
    }

    /// <summary>
    /// Story mode shows experience only. Advance mode also scores the clear time against the
    /// section's standard time and party size, compares it with the stored record, then stores the
    /// new result.
    /// </summary>
    void ShowScoreBoard()
    {
        m_arena.TriggerAllLoots();

        if (m_mode == SectionData.Mode.Story)
        {
            m_arenaScoreBoard.Show(ExitPlayerUnit, m_arena.GetPlayerUnits(), m_arena.ExpGained());
        }

        else
        {
            int standardTime = m_sectionData.AdvanceStandardClearTime();
            // Party size counts manual and semi-auto members only.
            int partySize = m_st.CurrentManualMemberCount() + m_st.CurrentSemiAutoMemberCount();
            int currentScore = RecordHelper.CalculateScore((int)BattleStatistic.GetTotalAccumulateTime(),
                                                            partySize, standardTime);

            // Advance records are read and written under m_sectionNum - 1.
            SaveRecord oldRecord = m_st.GetRecord(m_lineType, m_chapterNum, m_sectionNum - 1);
            int oldScore = RecordHelper.CalculateScore(oldRecord, standardTime);

            int currentRank = RecordHelper.CalculateRank(currentScore);

            m_arenaScoreBoard.Show(ExitPlayerUnit, m_arena.GetPlayerUnits(), m_arena.ExpGained(),
                (int)BattleStatistic.GetTotalAccumulateTime(), partySize, currentScore, oldScore, currentRank);
            m_st.ApplyRecord(m_lineType, m_chapterNum, m_sectionNum - 1,
                             (int)BattleStatistic.GetTotalAccumulateTime(), partySize,
                             m_sectionData.AdvanceStandardClearTime());
        }
    }

    /// <summary>
    /// Each call removes one unit and schedules itself again after 0.5 s; once none is left,
    /// ArenaEnd runs after 1.5 s. With three units, that is three repeats 0.5 s apart before the
    /// final 1.5 s wait.
    /// </summary>
    void ExitPlayerUnit()
    {        
        if (m_arena.ExitOnePlayerUnit() == true)
        {
            Invoke("ExitPlayerUnit", 0.5f);
        }
       
        else
        {
            Invoke("ArenaEnd", 1.5f);
        }
    }

    /// <summary>
    /// Saves progress and grants joining characters only when the cleared section matches the
    /// save's progress for its line and mode. Other sections go straight to LevelEnd with nothing
    /// saved.
    /// </summary>
    void ArenaEnd()
    {      
        if (m_mode == SectionData.Mode.Story)
        {
            if (m_lineType == ChapterCollection.LineType.Main)
            {

                if (m_st.m_chapterProgress == m_chapterNum)
                {
                    if (m_st.m_sectionProgress == m_sectionNum)
                    {
                        // Up to two characters join, each only when its ID is set, and both use
                        // the section's single party order.
                        if (!string.IsNullOrEmpty(m_sectionData.m_joinCharacterID))
                        {
                            m_st.AddCharacter(m_sectionData.m_joinCharacterID, m_sectionData.m_joinCharacterExp,
                                              m_sectionData.m_joinCharacterTechniqueLevel, m_sectionData.m_joinCharacterSpellLevel,
                                              m_sectionData.m_joinCharacterPos, m_sectionData.m_joinPartyOrder,
                                              m_sectionData.m_joinCharacterTactics ? 1 : 0,
                                              m_sectionData.m_joinCharacterWeapon,
                                              m_sectionData.m_joinCharacterArmor,
                                              m_sectionData.m_joinCharacterTrinket);
                        }


                        if (!string.IsNullOrEmpty(m_sectionData.m_joinCharacter1ID))
                        {
                            m_st.AddCharacter(m_sectionData.m_joinCharacter1ID, m_sectionData.m_joinCharacter1Exp,
                                              m_sectionData.m_joinCharacter1TechniqueLevel, m_sectionData.m_joinCharacter1SpellLevel,
                                              m_sectionData.m_joinCharacter1Pos, m_sectionData.m_joinPartyOrder,
                                              m_sectionData.m_joinCharacter1Tactics ? 1 : 0,
                                              m_sectionData.m_joinCharacter1Weapon,
                                              m_sectionData.m_joinCharacter1Armor,
                                              m_sectionData.m_joinCharacter1Trinket);
                        }

                        // Chapter 0 ends after section 2 and other chapters after section 5.
                        // Clearing chapter 3 section 5 moves progress to chapter 4 section 0,
                        // while chapter 3 section 2 moves to section 3. View progress goes back to
                        // 0 in both cases.
                        if (m_st.m_chapterProgress == 0)
                        {
                            if (m_sectionNum == 2)
                            {
                                m_st.m_chapterProgress += 1;
                                m_st.m_sectionProgress = 0;
                                m_st.m_viewProgress = 0;
                                m_st.SaveNormalProgress();
                            }
                            else
                            {
                                m_st.m_sectionProgress += 1;
                                m_st.m_viewProgress = 0;
                                m_st.SaveNormalProgress();
                            }
                        }

                        else
                        {
                            if (m_sectionNum == 5)
                            {
                                m_st.m_chapterProgress += 1;
                                m_st.m_sectionProgress = 0;
                                m_st.m_viewProgress = 0;
                                m_st.SaveNormalProgress();
                            }
                            else
                            {
                                m_st.m_sectionProgress += 1; 
                                m_st.m_viewProgress = 0;
                                m_st.SaveNormalProgress();
                            }
                        }


                        // Stage and weather reset before the ending plot, which then leads to
                        // LevelEnd.
                        m_stage.Reset();
                        Weather.Stop();

                        if (!string.IsNullOrEmpty(m_sectionData.m_sectionEndPlotID))
                        {
                            GameObject plotObject = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "PlotDialogue")) as GameObject;
                            m_plotDialogue = plotObject.GetComponent<PlotDialogue>();

                            if (m_plotDialogue.Play(m_sectionData.m_sectionEndPlotID, LevelEnd) == false)
                            {
                                LevelEnd();
                            }
                        }
                        else
                        {
                            LevelEnd();
                        }
                    }
                    else
                    {
                        LevelEnd();
                    }
                }
                else
                {
                    LevelEnd();
                }
            }

            else
            {
                // Side lines keep one progress counter per chapter, indexed by m_chapterNum.
                if (m_st.m_subLineProgress[m_chapterNum] == m_sectionNum)
                {
                    if (!string.IsNullOrEmpty(m_sectionData.m_joinCharacterID))
                    {
                        m_st.AddCharacter(m_sectionData.m_joinCharacterID, m_sectionData.m_joinCharacterExp,
                                          m_sectionData.m_joinCharacterTechniqueLevel, m_sectionData.m_joinCharacterSpellLevel,
                                          m_sectionData.m_joinCharacterPos, m_sectionData.m_joinPartyOrder,
                                          m_sectionData.m_joinCharacterTactics ? 1 : 0,
                                          m_sectionData.m_joinCharacterWeapon,
                                          m_sectionData.m_joinCharacterArmor,
                                          m_sectionData.m_joinCharacterTrinket);
                    }


                    if (!string.IsNullOrEmpty(m_sectionData.m_joinCharacter1ID))
                    {
                        m_st.AddCharacter(m_sectionData.m_joinCharacter1ID, m_sectionData.m_joinCharacter1Exp,
                                          m_sectionData.m_joinCharacter1TechniqueLevel, m_sectionData.m_joinCharacter1SpellLevel,
                                          m_sectionData.m_joinCharacter1Pos, m_sectionData.m_joinPartyOrder,
                                          m_sectionData.m_joinCharacter1Tactics ? 1 : 0,
                                          m_sectionData.m_joinCharacter1Weapon,
                                          m_sectionData.m_joinCharacter1Armor,
                                          m_sectionData.m_joinCharacter1Trinket);
                    }

                    ++m_st.m_subLineProgress[m_chapterNum];
                    m_st.m_subLineViewProgress[m_chapterNum] = 0;
                    m_st.SaveNormalSubLineProgresses();

                    m_stage.Reset();
                    Weather.Stop();

                    if (!string.IsNullOrEmpty(m_sectionData.m_sectionEndPlotID))
                    {
                        GameObject plotObject = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "PlotDialogue")) as GameObject;
                        m_plotDialogue = plotObject.GetComponent<PlotDialogue>();

                        if (m_plotDialogue.Play(m_sectionData.m_sectionEndPlotID, LevelEnd) == false)
                        {
                            LevelEnd();
                        }
                    }
                    else
                    {
                        LevelEnd();
                    }
                }

                else
                {
                    LevelEnd();
                }

            }
        }

        else
        {
            // Advance mode moves to the next chapter after section 5 with no chapter 0 exception,
            // and grants no characters and plays no ending plot.
            if (m_lineType == ChapterCollection.LineType.Main)
            {
                if (m_st.m_advanceChapterProgress == m_chapterNum)
                {
                    if (m_st.m_advanceSectionProgress == m_sectionNum)
                    {
                        if (m_sectionNum == 5)
                        {
                            ++m_st.m_advanceChapterProgress;
                            m_st.m_advanceSectionProgress = 0;
                            m_st.m_advanceViewProgress = 0;
                            m_st.SaveAdvanceProgress();

                            LevelEnd();
                        }
                        else
                        {
                            ++m_st.m_advanceSectionProgress;
                            m_st.m_advanceViewProgress = 0;
                            m_st.SaveAdvanceProgress();

                            LevelEnd();
                        }
                    }
                    else
                    {
                        LevelEnd();
                    }
                }
                else
                {
                    LevelEnd();
                }
            }
            else
            {
                if (m_st.m_advanceSubLineProgress[m_chapterNum] == m_sectionNum)
                {
                    ++m_st.m_advanceSubLineProgress[m_chapterNum];
                    m_st.m_advanceSubLineViewProgress[m_chapterNum] = 0;
                    m_st.SaveAdvanceSubLineProgresses();

                    LevelEnd();
                }
                else
                {
                    LevelEnd();
                }
            }
        }
    }   

    /// <summary>
    /// Final step of a clear: removes any ending plot, cleans the arena and reports true.
    /// </summary>
    void LevelEnd()
    {
        if (m_plotDialogue != null)
        {
            Destroy(m_plotDialogue.gameObject);
            m_plotDialogue = null;

			Resources.UnloadUnusedAssets();
        }

        m_arena.CleanUp();
        m_levelFinishDelegate(true);
    }
}
