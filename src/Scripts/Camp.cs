/*
 * Builds and runs the camp scene that the player sees between story sections. Preload, which must
 * run first, reads the save and the section data, dresses the background and the NPC slots, and
 * then leaves the object inactive. Initial turns the camp back on, sets the day or night mood and
 * starts timed achievement checks. After that, Update turns taps into movement or button actions,
 * and OpenUI opens one NPC panel at a time. Each panel's close callback, OnNPCActionEnd, resets
 * m_currentAct to None so taps work again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Camp component that owns the scene's NPC slots, its props and the UI panels, and tracks which
/// interaction is open through m_currentAct.
/// </summary>
public class Camp : MonoBehaviour {

    public delegate void OnUICloseDelegate();

    public Camera           m_rayCastCam;

    public CampMover        m_campMover;
    public CampSceneMage    m_campSceneMageRef;
    
    public tk2dSprite[]     m_campBGLayer1;
    public tk2dSprite[]     m_campBGLayer2_U;
    public tk2dSprite[]     m_campBGLayer2_B;
    public tk2dSprite       m_objectOnFire;

    public NPC[]            m_NPCs;
    public NPC[]            m_earthStones;
    public bool             m_ufoDebug              =false;
    public NPC              m_UFO;
    public NPC              m_UFO02;
    public NPC              m_Papa;
    public NPC              m_Shuten;
    public GameObject       m_npcLineTrigger;
    public UISouvenirPush   m_souvenirPush;
    public UIMap            m_map;
    public UIFormation      m_formation;
    public UIStorage        m_storage;
    public UITrade          m_trade;
    public UIShop           m_shop;
    public UICashDisplay    m_cashDisplay;
    public UIShopDisplay    m_shopbtnDisplay;
    public UIMoregameDisplay m_moregamebtnbtnDisplay;
    public UIBuddyCollection m_buddyCollection;
    public UIBulletinBoard  m_bulletinBoard;
    public UIJukebox        m_jukebox;
    public CrashMaker       m_crashMaker;

    public GameObject[]     m_campFire;
    public GameObject[]     m_campLog;
    public GameObject       m_candle;
    public GameObject       m_tent;
    public GameObject[]     m_jizos;

    public GameObject       m_skillPlusSign;
    public GameObject       m_rewardsSign;

    public tk2dSprite       m_flagObject;
    
    /// <summary>
    /// Sprite names picked at random for the object over the fire, on night visits only.
    /// </summary>
    private string[]        m_objectsOnFire         =new string[] {"fish", "pot"};

    /// <summary>
    /// Character IDs that SetupCampNPCsAdvance draws three distinct entries from; "_a" is appended
    /// before Setup.
    /// </summary>
    private string[]        m_advanceNPCList        =new string[] {"003", "005", "006", "007", "008", "009", "010", "011"};

    /// <summary>
    /// Camp extent handed to the mover once the normal main line is complete; it replaces any
    /// section-specific extent.
    /// </summary>
    private float           MAX_CAMPEXTANT          =480f;

    /// <summary>
    /// Holds the panel or action that is open now; Update reads taps only while this is None, and
    /// OpenUI refuses to open another until it is reset.
    /// </summary>
    private NPCData.ActType m_currentAct            =NPCData.ActType.None;
    /// <summary>
    /// The NPC whose dialogue is running; taps on the line trigger go to it, and StartPlayNPCLine
    /// compares it to count repeat conversations.
    /// </summary>
    private NPC             m_speakingNPC           =null;

    private SaveTrunk       m_st;
    /// <summary>
    /// Set in Initial; CheckAchievement040 measures play time from here.
    /// </summary>
    private DateTime        m_initialTime;

    private SectionData     m_currentProgressSectionData;
    private SectionData     m_lastPlayedSectionData;
    
    private PlotDialogue    m_plotDialogue;

    /// <summary>
    /// Counts back-to-back StartPlayNPCLine calls with the same NPC; it goes back to 0 when a
    /// different NPC speaks.
    /// </summary>
    private int             m_speakRepeatCount      =0;

    /// <summary>
    /// Must run before Initial, since Initial reads m_lastPlayedSectionData,
    /// m_currentProgressSectionData and m_st, which are set here. A progressSection of 0 is treated
    /// as section 1.
    /// </summary>
    public void Preload(int progressChapter, int progressSection, ChapterCollection.LineType lastPlayedLineType, int lastPlayedChapter, int lastPlayedSection, int cash) {
        if (progressSection == 0) {
            progressSection     =1;
        }

        //Because Dream chara may create a couple of unitdata in initial phase, so it is better to pre-caching here.
        Hermes.PreloadChapterCollection();
        Hermes.PreloadUnitDataCollection();
        Hermes.PreloadSkillDataCollection();

        m_cashDisplay.SetDisplayValue(cash);
        m_cashDisplay.Show();
        m_shopbtnDisplay.Show();
        m_moregamebtnbtnDisplay.Show();
        
        m_trade.InitialGoodsList();

        // The save is read once here; every later flag check in this class uses this cached
        // object.
        m_st            =SLWiz.GetSave();

        m_currentProgressSectionData    =Hermes.GetSectionData(ChapterCollection.LineType.Main, progressChapter, progressSection);
        m_lastPlayedSectionData         =Hermes.GetSectionData(lastPlayedLineType, lastPlayedChapter, lastPlayedSection);

        // The background always follows the last played section, even when the NPCs follow the
        // main-line progress section.
        SetCampBG(m_lastPlayedSectionData);

        if (lastPlayedLineType == ChapterCollection.LineType.Main) {
            if (m_st.HasCompleteNormalMainline()) {
                SetupCampNPCsAdvance();
            }
            else {
                SetupCampNPCs(m_currentProgressSectionData, progressChapter);
                m_campMover.Initial(m_currentProgressSectionData.m_campExtant);
            }
        }
        else {
                 // On a side line, the camp uses the last played section only when it is below 5
                 // and the saved side-line progress for that chapter sits exactly one past it. For
                 // example, section 3 was played and progress is 4. Otherwise the camp falls back
                 // to advance mode or the main-line progress section.
                 if (lastPlayedSection < 5 && m_st.m_subLineProgress[lastPlayedChapter] == (lastPlayedSection + 1)) {
                SetupCampNPCs(m_lastPlayedSectionData, lastPlayedChapter);
                m_campMover.Initial(m_lastPlayedSectionData.m_campExtant);
            }
            else if (m_st.HasCompleteNormalMainline()) {
                SetupCampNPCsAdvance();
            }
            else {
                SetupCampNPCs(m_currentProgressSectionData, progressChapter);
                m_campMover.Initial(m_currentProgressSectionData.m_campExtant);
            }
        }

        if (m_st.HasCompleteSublineChapterA()) {
            m_UFO02.Setup("UFO02_a", UnitDefine.UnitFacing.Left);
            m_flagObject.gameObject.SetActive(true);
            // Random.Range on ints excludes the upper bound, so this picks "flag01" through
            // "flag08".
            string flagName     ="flag0" + UnityEngine.Random.Range (1, 9).ToString();
            m_flagObject.SetSprite(flagName);
        }

        if (m_st.HasCompleteSublineChapterB() && m_st.HasCompleteSublineChapterC()) {
            foreach (GameObject jizo in m_jizos) {
                jizo.SetActive(true);
            }
        }

        // This also covers the advance branches above: SetupCampNPCsAdvance never sets the mover's
        // extent, so it is set here. Any extent set earlier is overwritten with MAX_CAMPEXTANT.
        if (m_st.HasCompleteNormalMainline()) {
            m_Papa.Setup("Papa_0", UnitDefine.UnitFacing.Right);
            m_Shuten.Setup("012_a", UnitDefine.UnitFacing.Left);
            m_campMover.Initial(MAX_CAMPEXTANT);
        }
        
        foreach (GameObject log in m_campLog) {
            log.SetActive(true);
        }
        m_tent.SetActive(true);

        RefreshSkillPlusSign();
        RefreshRewardsSign();

        // The object stays hidden until Initial reactivates it.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns the prepared camp on. The camp's own collider is enabled so that taps on the ground
    /// reach Update's raycast.
    /// </summary>
    public void Initial(int chapter, int section, ChapterCollection.LineType lastPlayedLineType, int lastPlayedChapter, int lastPlayedSection) {
        this.collider.enabled   =true;
        this.gameObject.SetActive(true);

        m_initialTime           =System.DateTime.Now;

        if (m_lastPlayedSectionData.m_forceNightTime == true) {
            // Hour 0 falls outside the 6–17 day window in SetCampTimeAmbient, so forced-night
            // sections always get the night lights and night music.
            SetCampTimeAmbient (0); // Force time to dark at night first, then call Weather.Create.
            Weather.Create(m_lastPlayedSectionData, 0);
        }
        else {
            DateTime dateTime   =System.DateTime.Now;
            SetCampTimeAmbient (dateTime.Hour);
            Weather.Create(m_lastPlayedSectionData, dateTime.Hour);
        }

        // Both -1 and 42 are skipped, so neither value starts a tutorial here.
        if (m_currentProgressSectionData.m_tutorialWhenCampInitial != -1 &&
            m_currentProgressSectionData.m_tutorialWhenCampInitial != 42) {

            TutoHelper.CheckAndRunTutorial(m_currentProgressSectionData.m_tutorialWhenCampInitial);
    }

        m_cashDisplay.gameObject.SetActive(true);
        m_shopbtnDisplay.gameObject.SetActive(true);
        m_moregamebtnbtnDisplay.gameObject.SetActive(true);

        // Checks play time every 20 seconds, starting 20 seconds after Initial.
        InvokeRepeating("CheckAchievement040", 20f, 20f);

        // The delay of one second lets the chapter-finish achievement checks run after the camp
        // has been shown.
        Invoke ("CheckChapterFinishAchievements", 1f);
    }

    /// <summary>
    /// Fills m_NPCs slot by slot from the section's NPC list. Entries past the end of m_NPCs, and
    /// empty entries, leave their slot untouched. Outside chapter 0, an ID starting with "006_" is
    /// placed only if the save contains character "006". For example, "006_a" in chapter 2 with no
    /// 006 in the save leaves the slot empty.
    /// </summary>
    private void SetupCampNPCs(SectionData sectionData, int chapterNum) {
        for (var i = 0; i < sectionData.m_npcs.Length; i++) {
            if (i < m_NPCs.Length && !string.IsNullOrEmpty(sectionData.m_npcs[i])) {
                if (chapterNum == 0) {
                    m_NPCs[i].Setup(sectionData.m_npcs[i], sectionData.m_npcFacing[i]);
                }
                else {                 
                    if (sectionData.m_npcs[i].Length >= 4 && sectionData.m_npcs[i].Substring(0, 4) == "006_") {
                        if (m_st.CharacterExist("006")) {
                            m_NPCs[i].Setup(sectionData.m_npcs[i], sectionData.m_npcFacing[i]);
                        }
                        else {                       
                        }
                    }
                    else {
                        m_NPCs[i].Setup(sectionData.m_npcs[i], sectionData.m_npcFacing[i]);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Lays out the camp for a finished main line: three random advance NPCs, plus "002", "004" and
    /// "Trader" in random order. This needs at least ten slots in m_NPCs, and slot 7 is left
    /// untouched.
    /// </summary>
    private void SetupCampNPCsAdvance() {
        List<string>    randomList          =new List<string>(m_advanceNPCList);
        List<string>    npcList             =new List<string>();

        // Each pick is removed from the pool, so the three IDs are always distinct.
        for (var i = 0; i < 3; i++) {
            int         randomIndex         =UnityEngine.Random.Range(0, randomList.Count);
            npcList.Add(randomList[randomIndex]);
            randomList.RemoveAt(randomIndex);
        }

        // Insert positions come from Range(0, Count), which excludes Count, so an insert never
        // goes at the end. Trace: picks [007,003,010], then "002" at 1 gives [007,002,003,010].
        // "004" at 3 gives [007,002,003,004,010]. "Trader" at 0 gives
        // [Trader,007,002,003,004,010].
        npcList.Insert(UnityEngine.Random.Range(0, npcList.Count), "002");
        npcList.Insert(UnityEngine.Random.Range(0, npcList.Count), "004");
        npcList.Insert(UnityEngine.Random.Range(0, npcList.Count), "Trader");

        // The six entries fill slots 0–3, 5 and 6, with fixed facings. Slots 4, 8 and 9 get the
        // Board, Storage and BuddyCollection fixtures.
        m_NPCs[0].Setup(npcList[0] + "_a", UnitDefine.UnitFacing.Right);
        m_NPCs[1].Setup(npcList[1] + "_a", UnitDefine.UnitFacing.Right);
        m_NPCs[2].Setup(npcList[2] + "_a", UnitDefine.UnitFacing.Left);
        m_NPCs[3].Setup(npcList[3] + "_a", UnitDefine.UnitFacing.Left);
        m_NPCs[5].Setup(npcList[4] + "_a", UnitDefine.UnitFacing.Right);
        m_NPCs[6].Setup(npcList[5] + "_a", UnitDefine.UnitFacing.Left);
        m_NPCs[8].Setup("Storage", UnitDefine.UnitFacing.Any);
        m_NPCs[9].Setup("BuddyCollection", UnitDefine.UnitFacing.Any);
        m_NPCs[4].Setup("Board", UnitDefine.UnitFacing.Any);
    }
    
    private void CheckChapterFinishAchievements() {
        AchievementChecker.CheckAchievement_000To010();
        AchievementChecker.CheckAchievement_011To021();
        AchievementChecker.CheckAchievement_037To038();
        AchievementChecker.CheckAchievement_032To034();
    }

    /// <summary>
    /// Awards the achievement once, when at least five hours have passed since Initial.
    /// TimeSpan.Hours is the hours part of the span, not the total hours. The earned flag is saved
    /// before the notice is shown.
    /// </summary>
    private void CheckAchievement040() {
        if (m_st.m_earnedAchievement[(int)Notify.AchievementType.Achievement040] == false) {
            TimeSpan span   =DateTime.Now - m_initialTime;

            if (span.Hours >= 5) {
                m_st.m_earnedAchievement[(int)Notify.AchievementType.Achievement040] =true;
                m_st.SaveEarnedAchievement();
                Notify.ShowAchievement((int)Notify.AchievementType.Achievement040);
            }
        }
    }

    /// <summary>
    /// Hours 6 to 17 count as day: the fires and candle are off and day music is chosen. Every
    /// other hour counts as night: fires and candle are on, the object on the fire gets a random
    /// sprite, and night music is chosen. The music starts one second later through Invoke.
    /// </summary>
    public void SetCampTimeAmbient(int hour) {
        AmbientSetter.SetTimeAmbient(hour);

        if (hour >= 6 && hour < 18) {
            foreach (GameObject fire in m_campFire) {
                fire.SetActive(false);
            }
            m_candle.SetActive(false);

            Invoke("PlayRandomDayBGM", 1f);
        }
        else {
            foreach (GameObject fire in m_campFire) {
                fire.SetActive(true);
            }
            m_candle.SetActive(true);

            m_objectOnFire.SetSprite(m_objectsOnFire[UnityEngine.Random.Range(0, m_objectsOnFire.Length)]);

            Invoke("PlayRandomNightBGM", 1f);
        }
    }

    private void PlayRandomDayBGM() {
        SoundSpecific soundSpecific   =Hermes.GetSoundSpecific();
        // Each of the two tracks is picked with about even odds.
        Ekho.PlayMusic(UnityEngine.Random.Range(0f, 1f) > 0.5f ? soundSpecific.m_campDayBGM1 : soundSpecific.m_campDayBGM2);
    }

    private void PlayRandomNightBGM() {
        SoundSpecific soundSpecific   =Hermes.GetSoundSpecific();
        Ekho.PlayMusic(UnityEngine.Random.Range(0f, 1f) > 0.5f ? soundSpecific.m_campNightBGM1 : soundSpecific.m_campNightBGM2);
    }

    /// <summary>
    /// Picks music from the clock as it is now, not from the hour used in Initial. A forced-night
    /// section always gets night music.
    /// </summary>
    private void PlayRandomBGM() {
        DateTime            dateTime    =System.DateTime.Now;

        SoundSpecific       soundSpecific   =Hermes.GetSoundSpecific();
        if (!m_lastPlayedSectionData.m_forceNightTime && dateTime.Hour >= 6 && dateTime.Hour < 18) {
            Ekho.PlayMusic(UnityEngine.Random.Range(0f, 1f) > 0.5f ? soundSpecific.m_campDayBGM1 : soundSpecific.m_campDayBGM2);
        }
        else {
            Ekho.PlayMusic(UnityEngine.Random.Range(0f, 1f) > 0.5f ? soundSpecific.m_campNightBGM1 : soundSpecific.m_campNightBGM2);
        }
    }

    /// <summary>
    /// Swaps the background sprites for the section's stage. Each layer loads a sprite collection
    /// whose name matches the sprite name, built as "zs_" plus the layer name. Layer 2 has "_U" and
    /// "_B" variants for the two arrays. Empty layer names leave that layer as it is, and lookup
    /// failures only log an error.
    /// </summary>
    public void SetCampBG(SectionData sectionData) {
        if (sectionData != null) {
            StageCollection stageCollection =Hermes.GetStageCollection();
            StageCompound stageCompound     =null;
            if (stageCollection.GetStageCompound(sectionData.m_stageID, ref stageCompound)) {
                if (stageCompound != null) {
                    if (!string.IsNullOrEmpty(stageCompound.m_layer01Sprite)) {
                        foreach (var layer1 in m_campBGLayer1) {
                            layer1.SetSprite(tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("zs_" + stageCompound.m_layer01Sprite), "zs_" + stageCompound.m_layer01Sprite);
	                    }
                    }
                    if (!string.IsNullOrEmpty(stageCompound.m_layer02Sprite)) {
                        foreach (var layer2u in m_campBGLayer2_U) {
                            layer2u.SetSprite(tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("zs_" + stageCompound.m_layer02Sprite + "_U"), "zs_" + stageCompound.m_layer02Sprite + "_U");
                        }
                        foreach (var layer2b in m_campBGLayer2_B) {
                            layer2b.SetSprite(tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("zs_" + stageCompound.m_layer02Sprite + "_B"), "zs_" + stageCompound.m_layer02Sprite + "_B");
                        }
                    }
                }
                else {
                    Debug.LogError("Stagecompound is null: " + sectionData.m_stageID);
                }
            }
            else {
                Debug.LogError("Get stage compound failed! ID: " + sectionData.m_stageID);
            }
        }
        else {
            Debug.LogError("SectionData is null!");
        }
    }

    void Update() {
        // Taps are ignored while any panel or action is open; OnNPCActionEnd sets the act back to
        // None.
        if (m_currentAct == NPCData.ActType.None) {
            // Acts on the release of the primary button, which includes a touch release.
            if (Input.GetMouseButtonUp(0)) {
                Ray     ray             =m_rayCastCam.ScreenPointToRay(Input.mousePosition);
                RaycastHit      hit         = new RaycastHit();
                if (Physics.Raycast(ray, out hit)) {
            
                    // Each component check below is separate, so a collider carrying more than one
                    // of these components triggers each matching action in turn.
                    Camp    camp      =hit.collider.GetComponent<Camp>();
                    if (camp != null) {
                        // A hit on the camp's own collider means open ground, so the player walks
                        // to the point that was hit.
                        m_campMover.CommandMoveToLocalPosition(hit.point);
                    }

                    NPC     npc       =hit.collider.GetComponent<NPC>();
                    if (npc != null) {
                        m_campMover.CommandMoveToNPC(npc);
                    }

                    NPCLineTrigger      npcLineTrigger      =hit.collider.GetComponent<NPCLineTrigger>();
                    // Taps on the line trigger only advance dialogue while an NPC is speaking;
                    // StartPlayNPCLine turns the trigger on.
                    if (npcLineTrigger != null && m_speakingNPC != null) {
                        m_speakingNPC.NextLine();
                    }

                    Tent    tent      =hit.collider.GetComponent<Tent>();
                    if (tent != null) {
                        // Shows the target particle slightly right of, below and in front of the
                        // tent before asking whether to return to the title.
                        ParticleKeeper.ShowParticle (ResourcePath.TargetNPCObjectName, tent.transform.position + new Vector3 (20f, -20f, -0.1f));
                        m_campSceneMageRef.ShowBackToTitleDialog();
                    }

                    ShopButton  shopbtn   =hit.collider.GetComponent<ShopButton>();
                    if (shopbtn != null) {
						// The shop sets the act directly instead of going through OpenUI. It also
						// stops the walk so the player doesn't keep moving behind the panel.
						m_currentAct    =NPCData.ActType.Shop;
                        HideAllNPCTag();
                        m_shop.Show(OnNPCActionEnd);
                        m_campMover.StopMove();
					}

					MoregameButton moregamebtn    =hit.collider.GetComponent<MoregameButton>();
					if (moregamebtn != null)
					{
						PersistentManager<AriesGame>.Instance.showMoregame("lpzx");
						if(moregamebtn.flagobj.activeSelf)
						{
							moregamebtn.hideFlag();
						}
						// Stores today's day of the year under "dayofyear", writing only when it
						// differs from the stored value.
						int mDateIndex = PlayerPrefs.GetInt("dayofyear", 0);
						if(mDateIndex != DateTime.Now.DayOfYear)
						{
							PlayerPrefs.SetInt("dayofyear",DateTime.Now.DayOfYear);
							PlayerPrefs.Save();
						}
					}

					MoregameButton2 moregamebtn2    =hit.collider.GetComponent<MoregameButton2>();
					if (moregamebtn2 != null)
					{
						PersistentManager<AriesGame>.Instance.showMoregame("gdyx");
					}
				}
			}
        }
    }

    /// <summary>
    /// Copies y into z, so depth follows vertical position. For example, (10, 50) becomes (10, 50,
    /// 50).
    /// </summary>
    public Vector3 Point2To3(Vector2 point2) {
        return new Vector3(point2.x, point2.y, point2.y);
    }

    /// <summary>
    /// Callback for the souvenir push: once it closes, the trade panel opens with the usual close
    /// handler.
    /// </summary>
    public void showAfterPush()
    {
        m_trade.Show(OnNPCActionEnd);
    }

    /// <summary>
    /// Opens the panel for an NPC action, but only when nothing else is open. m_currentAct is set
    /// before the switch, so a second call is ignored until OnNPCActionEnd resets it. The None and
    /// Donate cases end at once.
    /// </summary>
    public void OpenUI(NPCData.ActType actType) {
        if (m_currentAct == NPCData.ActType.None) {
            m_currentAct    =actType;
            Debug.Log("---------"+actType);
            switch (actType) {
                case NPCData.ActType.None:
                    OnNPCActionEnd();
                    break;
                case NPCData.ActType.Merchant:
                    HideAllNPCTag();
                    // A stored "SouvennirPush" of 1 skips the souvenir push and opens trade
                    // directly. Otherwise the push shows first and showAfterPush opens trade
                    // afterwards.
                    if(PlayerPrefs.GetInt("SouvennirPush",0)==1)
                    {
                        m_trade.Show(OnNPCActionEnd);
                    }
                    else
                    {
                        m_souvenirPush.show(showAfterPush); 
                    }
                    break;
                case NPCData.ActType.Formation:
                    HideAllNPCTag();
                    m_formation.Show(OnNPCActionEnd);
					// The formation, storage, board and map panels each show an ad only when the
					// matching flag on the persistent game instance is set.
					if(PersistentManager<AriesGame>.Instance.zhenfa)
					{
						PersistentManager<AriesGame>.Instance.showAD();
					}
                    break;
                case NPCData.ActType.BuddyCollection:
                    HideAllNPCTag();
                    m_buddyCollection.Show(OnNPCActionEnd);
                    break;
                case NPCData.ActType.Storage:
                    HideAllNPCTag();
                    m_storage.Show(OnNPCActionEnd);
					if(PersistentManager<AriesGame>.Instance.huanzhuang)
					{
						PersistentManager<AriesGame>.Instance.showAD();
					}
                    break;
                case NPCData.ActType.BulletinBoard:
                    HideAllNPCTag();
                    m_bulletinBoard.Show(OnNPCActionEnd);
					if(PersistentManager<AriesGame>.Instance.chengjiu)
					{
						PersistentManager<AriesGame>.Instance.showAD();
					}
                    break;
                case NPCData.ActType.Jukebox:
                    HideAllNPCTag();
                    m_jukebox.Show(OnNPCActionEnd);
                    break;
                case NPCData.ActType.SysConfig:
                    break;
                case NPCData.ActType.EnterArena:
                    HideAllNPCTag();
                    m_map.Show(OnNPCActionEnd);
					if(PersistentManager<AriesGame>.Instance.guanka)
					{
						PersistentManager<AriesGame>.Instance.showAD();
					}
                    break;
                case NPCData.ActType.SwitchAdvance:
                    HideAllNPCTag();
                    SwitchInstanceAdvanceMode();
                    break;
                case NPCData.ActType.Debug:
                    HideAllNPCTag();
                    m_crashMaker.Show();
                    break;
                case NPCData.ActType.Enter0_2:
                    HideAllNPCTag();
                    ShowAskContinue0_2();
                    break;
                case NPCData.ActType.Donate:
                    OnNPCActionEnd();
                    break;
            }
        }
    }

    /// <summary>
    /// Asks whether to go on to main chapter 0, section 2. The shared SelectDialog prefab is
    /// created under the main camera, 700 units in front. Nothing is shown if the prefab has no
    /// SelectDialog component.
    /// </summary>
    private void ShowAskContinue0_2() {
        GameObject          selectDialogObj =UnityEngine.Object.Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog")) as GameObject;
        selectDialogObj.transform.parent    =Camera.main.transform;
        selectDialogObj.transform.localPosition =new Vector3(0, 0, 700f);
        SelectDialog        selectDialog    =selectDialogObj.GetComponent<SelectDialog>();
        if (selectDialog != null) {
            string      askString           =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "AskContinueTravel");
            string      buttonNoString      =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "No");
            string      buttonYesString     =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Yes");

            selectDialog.Show(askString, buttonNoString, buttonYesString, DecideContinue0_2);

            SoundSpecific soundSpecific       =Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_openWindowSE);
        }
    }

    /// <summary>
    /// The left button carries the "No" label, so it just closes the action; any other answer
    /// starts main chapter 0, section 2.
    /// </summary>
    private void DecideContinue0_2(SelectDialog.ButtonType buttonSelect) {
        if (buttonSelect == SelectDialog.ButtonType.ButtonTypeLeft) {        
            OnNPCActionEnd();
        }
        else {
            m_campSceneMageRef.PlayChapterSection(ChapterCollection.LineType.Main, 0, 2);
        }
    }

    /// <summary>
    /// Runs over every entry of m_NPCs without a null check, so each slot must be assigned. The
    /// four single NPCs are skipped if unassigned.
    /// </summary>
    private void ShowAllNPCTag() {
        foreach (NPC npc in m_NPCs) {
            npc.ShowTag();
        }

        if (m_UFO != null) {
            m_UFO.ShowTag();
        }

        if (m_UFO02 != null) {
            m_UFO02.ShowTag();
        }

        if (m_Papa != null) {
            m_Papa.ShowTag();
        }

        if (m_Shuten != null) {
            m_Shuten.ShowTag();
        }
    }

    private void HideAllNPCTag() {
        foreach (NPC npc in m_NPCs) {
            npc.HideTag();
        }
        if (m_UFO != null) {
            m_UFO.HideTag();
        }
        if (m_UFO02 != null) {
            m_UFO02.HideTag();
        }
        if (m_Papa != null) {
            m_Papa.HideTag();
        }
        if (m_Shuten != null) {
            m_Shuten.HideTag();
        }
    }

    private void ResetAllNPCFacing() {
        foreach (NPC npc in m_NPCs) {
            npc.ResetFacing();
        }

        if (m_UFO != null) {
            m_UFO.ResetFacing();
        }
        if (m_UFO02 != null) {
            m_UFO02.ResetFacing();
        }

        if (m_Papa != null) {
            m_Papa.ResetFacing();
        }
        if (m_Shuten != null) {
            m_Shuten.ResetFacing();
        }
    }

    /// <summary>
    /// Close callback for every panel and dialog. It first runs the achievement checks, then
    /// restores tags, facings and the two signs. It clears m_currentAct last, which lets Update
    /// take taps again.
    /// </summary>
    public void OnNPCActionEnd() {
        CheckAchievement041();
        AchievementChecker.CheckAchievement_035();
        AchievementChecker.CheckAchievement_036();

        ShowAllNPCTag();
        ResetAllNPCFacing();
        RefreshSkillPlusSign();
        RefreshRewardsSign();

        m_currentAct    =NPCData.ActType.None;
    }

    private void CheckAchievement041(){
        if (m_st.m_earnedAchievement[(int)Notify.AchievementType.Achievement041] == false) {
            // Because the first talk with an NPC sets the count to 0, five repeats means six
            // conversations in a row with the same NPC (A→0, A→1 … sixth A→5).
            if (m_speakRepeatCount>=5)
            {
                m_st.m_earnedAchievement[(int)Notify.AchievementType.Achievement041] = true;
                m_st.SaveEarnedAchievement();
                Notify.ShowAchievement((int)Notify.AchievementType.Achievement041);
            }
        }
    }

    /// <summary>
    /// Starts a conversation: it counts repeats, remembers the speaker and turns on the line
    /// trigger so that taps advance the lines. Tags are hidden for the length of the dialogue.
    /// </summary>
    public void StartPlayNPCLine(NPC speakingNPC) {
        if (m_speakingNPC == speakingNPC) {
            ++m_speakRepeatCount;
        }
        else {
            m_speakRepeatCount  =0;
        }
        m_speakingNPC   =speakingNPC;
        m_npcLineTrigger.SetActive(true);
        HideAllNPCTag();
    }

    /// <summary>
    /// Uses m_speakingNPC, so StartPlayNPCLine must have run first. The speaker is kept, so the
    /// next conversation can count as a repeat.
    /// </summary>
    public void StopPlayNPCLine() {
        m_campMover.HideLine();
        m_speakingNPC.HideLine();
        m_npcLineTrigger.SetActive(false);
    }

    /// <summary>
    /// Both speech bubbles are cleared first, so only one line is shown at a time: the player's
    /// bubble on the mover, or the speaking NPC's.
    /// </summary>
    public void PlayLine(NPCLine npcLine) {
        m_speakingNPC.HideLine();
        m_campMover.HideLine();
        if (npcLine.m_speaker == NPCLine.Speaker.Player) {
            m_campMover.DisplayLine(npcLine.m_line);
        }
        else {
            m_speakingNPC.DisplayLine(npcLine.m_line);
        }
    }
    
    public void RefreshSkillPlusSign() {
        if (m_st.HasUnspentSkillLevel()) {
            m_skillPlusSign.SetActive(true);
        }
        else {
            m_skillPlusSign.SetActive(false);
        }
    }

    /// <summary>
    /// The sign is refreshed only while some slot holds the "Board" NPC; otherwise it keeps
    /// whatever state it had.
    /// </summary>
    public void RefreshRewardsSign() {
        if (NPCExist("Board")) {
            if (m_st.HasRewardNotClaimed()) {
                m_rewardsSign.SetActive(true);
            }
            else {
                m_rewardsSign.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Matches by exact ID over m_NPCs only, not over the separate UFO, Papa or Shuten NPCs.
    /// </summary>
    private bool NPCExist(string id) {
        foreach (NPC npc in m_NPCs) {
            if (npc.ID() == id) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Music stops even if the ID is empty or Play fails. The archive, cash, shop and more-game
    /// displays are hidden only when Play returns true; its finish callback shows them again.
    /// </summary>
    public void PlayPlotDialogue(string ID) {
        Ekho.StopMusic(true);

        if (!string.IsNullOrEmpty(ID)) {
            m_plotDialogue  =(UnityEngine.Object.Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "PlotDialogue")) as GameObject).GetComponent<PlotDialogue>();
            if (m_plotDialogue.Play(ID, OnPlayPlotDialogueFinish)) {
                m_bulletinBoard.HideArchive();
                m_cashDisplay.Hide();
                m_shopbtnDisplay.Hide();
                m_moregamebtnbtnDisplay.Hide();
            }
        }
    }

    /// <summary>
    /// Destroys the dialogue object right away and then frees unused assets. It restores the HUD
    /// and picks new camp music from the current time.
    /// </summary>
    private void OnPlayPlotDialogueFinish() {
        if (m_plotDialogue != null) {
            UnityEngine.Object.DestroyImmediate(m_plotDialogue.gameObject);
            m_plotDialogue  =null;

            Resources.UnloadUnusedAssets();
        }

        m_bulletinBoard.ShowArchive();
        m_cashDisplay.Show();
        m_shopbtnDisplay.Show();
        m_moregamebtnbtnDisplay.Show();

        PlayRandomBGM();
    }

    /// <summary>
    /// Asks the opposite of the current mode: switch to normal when instance mode is saved as on,
    /// and to advance mode otherwise. Each question is wired to its own decision handler.
    /// </summary>
    private void SwitchInstanceAdvanceMode() {
        if (m_st.m_hasSwitchToInstanceMode) {
            GameObject          selectDialogObj =UnityEngine.Object.Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog")) as GameObject;
            selectDialogObj.transform.parent    =Camera.main.transform;
            selectDialogObj.transform.localPosition =new Vector3(0, 0, 700f);
            SelectDialog        selectDialog    =selectDialogObj.GetComponent<SelectDialog>();
            if (selectDialog != null) {
                string      askString           =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Ask_Switch_To_Normal");
                string      buttonNoString      =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "No");
                string      buttonYesString     =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Yes");

                selectDialog.Show(askString, buttonNoString, buttonYesString, DecideSwitchToNormalMode);

                SoundSpecific soundSpecific       =Hermes.GetSoundSpecific();
                Ekho.PlaySound(soundSpecific.m_openWindowSE);
            }
        }
        else {
            GameObject          selectDialogObj =UnityEngine.Object.Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog")) as GameObject;
            selectDialogObj.transform.parent    =Camera.main.transform;
            selectDialogObj.transform.localPosition =new Vector3(0, 0, 700f);
            SelectDialog        selectDialog    =selectDialogObj.GetComponent<SelectDialog>();
            if (selectDialog != null) {
                string      askString           =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Ask_Switch_To_Advance");
                string      buttonNoString      =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "No");
                string      buttonYesString     =Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Yes");

                selectDialog.Show(askString, buttonNoString, buttonYesString, DecideSwitchToAdvanceMode);

                SoundSpecific soundSpecific       =Hermes.GetSoundSpecific();
                Ekho.PlaySound(soundSpecific.m_openWindowSE);
            }
        }
    }

    /// <summary>
    /// The action is closed before the answer is applied. The left "No" button only plays the close
    /// sound; the right button turns instance mode off and saves that switch.
    /// </summary>
    private void DecideSwitchToNormalMode(SelectDialog.ButtonType buttonSelect) {
        OnNPCActionEnd();

        if (buttonSelect == SelectDialog.ButtonType.ButtonTypeLeft) {        
            SoundSpecific soundSpecific       =Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_closeWindowSE);
        }
        else {
            m_st.m_hasSwitchToInstanceMode  =false;
            m_st.SaveAdvanceModeSwitcher();
            Notify.Show("Notify_Normal_Mode", false);

            SoundSpecific soundSpecific       =Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_upgradeSuccessSE);
        }
    }

    /// <summary>
    /// Same flow as DecideSwitchToNormalMode, but the right button turns instance mode on and shows
    /// the advance-mode notice.
    /// </summary>
    private void DecideSwitchToAdvanceMode(SelectDialog.ButtonType buttonSelect) {
        OnNPCActionEnd();

        if (buttonSelect == SelectDialog.ButtonType.ButtonTypeLeft) {        
            SoundSpecific soundSpecific       =Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_closeWindowSE);
        }
        else {
            m_st.m_hasSwitchToInstanceMode  =true;
            m_st.SaveAdvanceModeSwitcher();
            Notify.Show("Notify_Advance_Mode", false);

            SoundSpecific soundSpecific       =Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_upgradeSuccessSE);
        }
    }
}
