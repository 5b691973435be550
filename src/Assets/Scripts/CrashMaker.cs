/*
 * Runs an in-game debug panel, drawn with Unity's immediate-mode GUI, that edits the player's save
 * data and the current scene while the game runs. Show opens the panel and takes a snapshot of the
 * save object and each character's level. After that, OnGUI draws one sub-page per frame. Its
 * buttons call helper methods that parse the panel's text buffers, write the values into SaveTrunk
 * and call its matching Save method. When Camp or LevelDirector references are assigned, the
 * helpers also update them so the change is visible at once. Closing is only requested from OnGUI;
 * Update then hides the panel and tells the camp the action has ended.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CrashMaker : MonoBehaviour {

    /// <summary>
    /// Optional scene references. Every use in this class checks them for null, so the panel also
    /// works in a scene that has only one of them, or neither.
    /// </summary>
    public Camp m_camp;
    public LevelDirector m_levelDirector;

    /// <summary>
    /// Gates all drawing in OnGUI. Show sets it, and Update clears it after the Close button is
    /// pressed.
    /// </summary>
    private bool m_isShowing = false;
    /// <summary>
    /// Set by the Close button inside OnGUI and consumed on the next Update, so the panel is hidden
    /// between GUI passes rather than partway through one.
    /// </summary>
    private bool m_isPressCloseButton;

    /// <summary>
    /// Local toggle state for the Purchased row. It starts false when the component is created and
    /// is not read back from the save.
    /// </summary>
    private bool m_hasPurchasedGame = false;

    /// <summary>
    /// Scroll offset of the whole panel. GUILayout.BeginScrollView returns it each frame, and it
    /// has to be stored to persist.
    /// </summary>
    private Vector2 m_scrollPos;
    /// <summary>
    /// Separate offset for the character list, so scrolling that list does not move the outer
    /// panel.
    /// </summary>
    private Vector2 m_characterScrollPos;

    /// <summary>
    /// Pages the panel can show. Main is the menu that leads to the others, and every other page
    /// has a Back button that returns to Main.
    /// </summary>
    enum SubPage
    {
        Main,

        General,
        Progress,
        Equipment,
        Character,
        QuickSetCharacters,
        Sound,
        QuickAdvanceMode,
    }

    /// <summary>
    /// Show does not reset this, so reopening the panel returns to the page that was open when it
    /// was closed.
    /// </summary>
    private SubPage m_showingSubPage = SubPage.Main;

    /// <summary>
    /// Save object cached by Show. Most handlers read and write through it, so Show must run before
    /// any page uses it.
    /// </summary>
    private SaveTrunk saveTrunk;

    #region General page
    /// <summary>
    /// Text-field buffers are kept as strings so partly typed input survives between frames. They
    /// are parsed only when the matching Set button is pressed, and the defaults are the values
    /// shown the first time.
    /// </summary>
    private string m_cash = "1000000";
    private string m_sushiCount = "100000";
    private string m_sushiLevel = "5";
    #endregion
    #region Equipment page
    private string m_newEqID = string.Empty;
    private string m_newAdditionID = string.Empty;
    private string m_deleteIndex = string.Empty;
    #endregion
    #region Progress page
    /// <summary>
    /// The switch* buffers only preview a stage's background and stage setup. The save* buffers are
    /// written into the save's progress fields.
    /// </summary>
    private string m_switchLineType = "0";
    private string m_switchChapter = "1";
    private string m_switchSection = "1";
    private string m_saveChapter = "1";
    private string m_saveSection = "1";
    private string m_saveAdvanceChapter = "1";
    private string m_saveAdvanceSection = "1";
    /// <summary>
    /// Four section buffers, one per sub-line row. The row buttons pass indices 0 to 3, which index
    /// both this array and the save's sub-line progress array.
    /// </summary>
    private string[] m_saveSubChapterSection = {"1","1","1","1"};
    private string[] m_saveAdvanceSubChapterSection = { "1", "1", "1", "1" };
    /// <summary>
    /// Parsed as an integer by SetToCampTime and passed to both the camp and the level director.
    /// </summary>
    private string m_setCampTime = "0";
    #endregion
    #region Character page
    /// <summary>
    /// Kept parallel to saveTrunk.m_characterList, with entry i being the level typed for character
    /// i. Show rebuilds it, and the add and delete paths update both lists together to keep the
    /// indices aligned.
    /// </summary>
    private List<int> characterLevel = new List<int>();
    /// <summary>
    /// Unit ID typed on the Characters page and passed unchecked to SaveTrunk.AddCharacter.
    /// </summary>
    private string newUnitID = string.Empty;
    #endregion

    /// <summary>
    /// Opens the panel and refreshes the cached save and level list. It must be called again if the
    /// character list changes elsewhere, or characterLevel will no longer match it.
    /// </summary>
    public void Show()
    {
        m_isShowing = true;
        saveTrunk = SLWiz.GetSave();
        characterLevel.Clear();
        // An empty character list leaves characterLevel empty, and the Characters page then draws
        // no rows.
        for (int i = 0; i < saveTrunk.m_characterList.Count; i++)
        {
            characterLevel.Add(saveTrunk.m_characterList[i].Level());
        }
        
    }

    void OnGUI()
    {
        if (m_isShowing)
        {
            // Maps a fixed 480x320 virtual canvas onto the real screen. For example, a 960x640
            // screen gives sx = sy = 2, so every GUI rectangle and font is drawn at twice its
            // size.
            float sx = Screen.width / 480.0f;
            float sy = Screen.height / 320.0f;
            GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0),
                                    Quaternion.identity,
                                    new Vector3(sx, sy, 1)); 
            // A 320-wide area at x = 80 centres the panel on the 480-wide canvas, since 80 + 320 +
            // 80 = 480.
            GUILayout.BeginArea(new Rect(80, 0, 320, 320));
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            // The flexible spaces around the scroll view push the page box to the centre when it
            // is smaller than the area.
            m_scrollPos = GUILayout.BeginScrollView(m_scrollPos);
            GUILayout.FlexibleSpace();

            GUI.backgroundColor = Color.white;
            // Each branch below draws the contents of this single box for the current page, and
            // the EndVertical after the chain closes it.
            GUILayout.BeginVertical("Box");
            if (m_showingSubPage == SubPage.Main)
            {
                GUILayout.BeginVertical();
                GUILayout.Label("Crash maker v1.0");
                if (GUILayout.Button("General"))
                {
                    m_showingSubPage = SubPage.General;
                }
                if (GUILayout.Button("Progress"))
                {
                    m_showingSubPage = SubPage.Progress;
                }
                if (GUILayout.Button("Characters"))
                {
                    m_showingSubPage = SubPage.Character;
                }
                if (GUILayout.Button("Quick Characters"))
                {
                    m_showingSubPage = SubPage.QuickSetCharacters;
                }
                if (GUILayout.Button("Equipment"))
                {
                    m_showingSubPage = SubPage.Equipment;
                }
                if (GUILayout.Button("Sound"))
                {
                    m_showingSubPage = SubPage.Sound;
                }
                if (GUILayout.Button("QuickAdvance mode"))
                {
                    m_showingSubPage = SubPage.QuickAdvanceMode;
                }
                GUILayout.Label("Game speed");
                // Writes the global time scale directly. Sliding to 0 pauses scaled time, and 1 is
                // normal speed.
                Time.timeScale = GUILayout.HorizontalSlider(Time.timeScale, 0, 1);
                if (GUILayout.Button("Close"))
                {
                    // Only a request is recorded here; Update performs the actual hide.
                    m_isPressCloseButton = true;
                }
                GUILayout.EndVertical();
            }
            else if (m_showingSubPage == SubPage.General)
            {
                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Chapter");
                // Chapter, section and line are typed here and read by SwitchToSpecificProgressBG.
                // They do not change the save.
                m_switchChapter = GUILayout.TextField(m_switchChapter, GUILayout.Width(30));
                GUILayout.Label("Section");
                m_switchSection = GUILayout.TextField(m_switchSection, GUILayout.Width(30));
                GUILayout.Label("Line");
                m_switchLineType = GUILayout.TextField(m_switchLineType, GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Switch BG"))
                {
                    SwitchToSpecificProgressBG();
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Cash");
                m_cash = GUILayout.TextField(m_cash, GUILayout.Width(100));
                GUI.color = Color.magenta;
                if (GUILayout.Button("Set"))
                {
                    SetCash();
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Sushi count");
                m_sushiCount = GUILayout.TextField(m_sushiCount, GUILayout.Width(100));
                GUI.color = Color.magenta;
                if (GUILayout.Button("Set"))
                {
                    SetSushiCount();
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Sushi level");
                m_sushiLevel = GUILayout.TextField(m_sushiLevel, GUILayout.Width(100));
                GUI.color = Color.magenta;
                if (GUILayout.Button("Set"))
                {
                    SetSushiLevel();
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Set camp time");
                m_setCampTime = GUILayout.TextField(m_setCampTime, GUILayout.Width(100));
                GUI.color = Color.magenta;
                if (GUILayout.Button("Set"))
                {
                    SetToCampTime();
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                // Writes the toggle into the save object only when Set is pressed; ticking the box
                // alone changes nothing.
                this.m_hasPurchasedGame = GUILayout.Toggle(this.m_hasPurchasedGame, "Purchased");
                GUI.color = Color.magenta;
                if (GUILayout.Button("Set"))
                {
                    saveTrunk.m_storyLevelsPurchased = this.m_hasPurchasedGame;
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                if (GUILayout.Button("Storage Count"))
                {
                    // This local fetches the save again through SLWiz.GetSave instead of using the
                    // cached field, and it hides that field within this block.
                    SaveTrunk saveTrunk = SLWiz.GetSave();
                    Console.Out("Storage Count: " + saveTrunk.m_storage.Count.ToString());
                }
                if (GUILayout.Button("Clear storage"))
                {
                    ClearStorage();
                }
                if (GUILayout.Button("Clear Console"))
                {
                    Console.CLR();
                }
                GUILayout.EndHorizontal();

                if (GUILayout.Button("Back"))
                {
                    m_showingSubPage = SubPage.Main;
                }
            }
            else if (m_showingSubPage == SubPage.Progress)
            {
                GUILayout.Label("Progress");
                GUILayout.BeginVertical("Box");

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Chapter");
                m_saveChapter = GUILayout.TextField(m_saveChapter, GUILayout.Width(30));
                GUILayout.Label("Section");
                m_saveSection = GUILayout.TextField(m_saveSection, GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set Main Progress"))
                {
                    SetSaveMainProgress();
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Section");
                // Each of the four rows binds one array slot and passes the same index to
                // SetSaveSubProgress.
                m_saveSubChapterSection[0] = GUILayout.TextField(m_saveSubChapterSection[0], GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set ChapterA Progress"))
                {
                    SetSaveSubProgress(0);
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Section");
                m_saveSubChapterSection[1] = GUILayout.TextField(m_saveSubChapterSection[1], GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set ChapterB Progress"))
                {
                    SetSaveSubProgress(1);
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Section");
                m_saveSubChapterSection[2] = GUILayout.TextField(m_saveSubChapterSection[2], GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set ChapterC Progress"))
                {
                    SetSaveSubProgress(2);
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Section");
                m_saveSubChapterSection[3] = GUILayout.TextField(m_saveSubChapterSection[3], GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set ChapterD Progress"))
                {
                    SetSaveSubProgress(3);
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                // Advance

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Chapter");
                m_saveAdvanceChapter = GUILayout.TextField(m_saveAdvanceChapter, GUILayout.Width(30));
                GUILayout.Label("Section");
                m_saveAdvanceSection = GUILayout.TextField(m_saveAdvanceSection, GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set Advance Progress"))
                {
                    SetSaveAdvanceProgress();
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Section");
                m_saveAdvanceSubChapterSection[0] = GUILayout.TextField(m_saveAdvanceSubChapterSection[0], GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set AdvanceA Progress"))
                {
                    SetSaveAdvanceSubProgress(0);
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Section");
                m_saveAdvanceSubChapterSection[1] = GUILayout.TextField(m_saveAdvanceSubChapterSection[1], GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set AdvanceB Progress"))
                {
                    SetSaveAdvanceSubProgress(1);
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Section");
                m_saveAdvanceSubChapterSection[2] = GUILayout.TextField(m_saveAdvanceSubChapterSection[2], GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set AdvanceC Progress"))
                {
                    SetSaveAdvanceSubProgress(2);
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal("box");
                GUILayout.Label("Section");
                m_saveAdvanceSubChapterSection[3] = GUILayout.TextField(m_saveAdvanceSubChapterSection[3], GUILayout.Width(30));
                GUI.color = Color.cyan;
                if (GUILayout.Button("Set AdvanceD Progress"))
                {
                    SetSaveAdvanceSubProgress(3);
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();

                if (GUILayout.Button("Back"))
                {
                    m_showingSubPage = SubPage.Main;
                }
                GUILayout.EndVertical();
            }
            else if (m_showingSubPage == SubPage.Equipment)
            {
                GUILayout.Label("Equipments");
                GUILayout.BeginVertical("Box");
                GUILayout.BeginHorizontal();
                GUILayout.Label("Equipment ID");
                m_newEqID = GUILayout.TextField(m_newEqID, GUILayout.Width(100));
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                GUILayout.Label("Addition ID");
                m_newAdditionID = GUILayout.TextField(m_newAdditionID, GUILayout.Width(100));
                GUILayout.EndHorizontal();
                GUI.color = Color.green;
                if (GUILayout.Button("Generate"))
                {
                    GenerateEquipmentIntoSaveTrunk();
                }
                GUI.color = Color.white;
                GUILayout.EndVertical();

                GUILayout.BeginVertical("Box");
                GUILayout.BeginHorizontal();
                GUILayout.Label("Delete eq at index");
                m_deleteIndex = GUILayout.TextField(m_deleteIndex, GUILayout.Width(100));
                GUILayout.EndHorizontal();
                GUI.color = Color.red;
                if (GUILayout.Button("Delete"))
                {
                    DeleteEqAtIndex();
                }
                GUI.color = Color.white;
                GUILayout.EndVertical();

                GUILayout.BeginVertical("Box");
                if (GUILayout.Button("Generate random Souvenir"))
                {
                    GenerateRandomSouvenir();
                }
                GUILayout.EndVertical();

                if (GUILayout.Button("Back"))
                {
                    m_showingSubPage = SubPage.Main;
                }
            }
            else if (m_showingSubPage == SubPage.Character)
            {
                GUILayout.Label("Characters");
                GUILayout.BeginVertical();
                    m_characterScrollPos = GUILayout.BeginScrollView(m_characterScrollPos);
                    // Records a delete request during the loop and applies it afterwards, because
                    // removing an entry mid-loop would shift the indices used by the rest of the
                    // rows and by characterLevel.
                    int deleteCharIndex = -1;
                    for (int i = 0; i < saveTrunk.m_characterList.Count; i++)
                    {
                        GUILayout.BeginVertical("box");
                        // Displays the unit's localized name next to its ID, looked up with the
                        // key formed by the unit ID plus "_name".
                        GUILayout.Label("Character ID: " + saveTrunk.m_characterList[i].m_unitID + " (" + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, GameDef.Language.cht, saveTrunk.m_characterList[i].m_unitID + "_name") + ")");
                        GUILayout.BeginHorizontal();
                        GUILayout.Label("Exp: ", GUILayout.Width(80));
                        // These fields write back to the character every frame. Non-numeric input
                        // becomes 0 through STI, so clearing a field sets that stat to 0
                        // immediately.
                        saveTrunk.m_characterList[i].m_experience = STI(GUILayout.TextField(saveTrunk.m_characterList[i].m_experience.ToString()));
                        GUILayout.Label("Position: ", GUILayout.Width(80));
                        saveTrunk.m_characterList[i].m_arenaFormationPos = STI(GUILayout.TextField(saveTrunk.m_characterList[i].m_arenaFormationPos.ToString()));
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal();
                        GUILayout.Label("Level: ", GUILayout.Width(80));
                        // Only the buffered level is edited here. The character's experience
                        // changes only when Set Level is pressed.
                        characterLevel[i] = STI(GUILayout.TextField(characterLevel[i].ToString()));
                        if (GUILayout.Button("Set Level"))
                        {
                            SetCharacterExpByLevel(i);
                        }
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal();
                        GUILayout.Label("Technique lv: ", GUILayout.Width(80));
                        saveTrunk.m_characterList[i].m_skillALevel = STI(GUILayout.TextField(saveTrunk.m_characterList[i].m_skillALevel.ToString()));
                        GUILayout.Label("Magic lv: ", GUILayout.Width(80));
                        saveTrunk.m_characterList[i].m_skillBLevel = STI(GUILayout.TextField(saveTrunk.m_characterList[i].m_skillBLevel.ToString()));
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal();
                        GUILayout.Label("Weapon: ", GUILayout.Width(80));
                        saveTrunk.m_characterList[i].m_weaponID = GUILayout.TextField(saveTrunk.m_characterList[i].m_weaponID);
                        GUILayout.Label("Addition: ", GUILayout.Width(80));
                        saveTrunk.m_characterList[i].m_weaponAdditionID = GUILayout.TextField(saveTrunk.m_characterList[i].m_weaponAdditionID);
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal();
                        GUILayout.Label("Armor: ", GUILayout.Width(80));
                        saveTrunk.m_characterList[i].m_armorID = GUILayout.TextField(saveTrunk.m_characterList[i].m_armorID);
                        GUILayout.Label("Addition: ", GUILayout.Width(80));
                        saveTrunk.m_characterList[i].m_armorAdditionID = GUILayout.TextField(saveTrunk.m_characterList[i].m_armorAdditionID);
                        GUILayout.EndHorizontal();
                        GUILayout.BeginHorizontal();
                        GUILayout.Label("Trinket: ", GUILayout.Width(80));
                        saveTrunk.m_characterList[i].m_trinketID = GUILayout.TextField(saveTrunk.m_characterList[i].m_trinketID);
                        GUILayout.Label("Addition: ", GUILayout.Width(80));
                        saveTrunk.m_characterList[i].m_trinketAdditionID = GUILayout.TextField(saveTrunk.m_characterList[i].m_trinketAdditionID);
                        GUILayout.EndHorizontal();
                        // Unlabeled field bound to the character's tactics value, and parsed
                        // through STI like the other numeric fields.
                        saveTrunk.m_characterList[i].m_tactics = STI(GUILayout.TextField(saveTrunk.m_characterList[i].m_tactics.ToString()));
                        GUI.color = Color.red;
                        if (GUILayout.Button("Delete"))
                        {
                            deleteCharIndex = i;
                        }
                        GUI.color = Color.white;
                        GUILayout.EndVertical();
                    }

                    // At most one delete is applied per frame. If several Delete buttons were
                    // registered in one pass, only the last index wins.
                    if (deleteCharIndex != -1 && saveTrunk != null)
                    {
                        saveTrunk.RemoveCharacterAtIndex(deleteCharIndex);
                        // Removes the same index from the parallel level list so the entries for
                        // the characters after it still line up.
                        characterLevel.RemoveAt(deleteCharIndex);
                    }
                    GUILayout.EndScrollView();
                GUILayout.EndVertical();

                GUILayout.BeginVertical("box");
                GUILayout.BeginHorizontal();
                GUILayout.Label("Character ID: ");
                newUnitID = GUILayout.TextField(newUnitID);
                GUI.color = Color.green;
                if (GUILayout.Button("Add"))
                {
                    AddNewUnit();
                }
                GUI.color = Color.white;
                GUILayout.EndHorizontal();
                GUILayout.EndVertical();

                if (GUILayout.Button("Back"))
                {
                    m_showingSubPage = SubPage.Main;
                    // Edits to the characters are made in memory each frame but written to storage
                    // only here, when leaving the page with Back.
                    saveTrunk.SaveCharacters();
                }
            }
            else if (m_showingSubPage == SubPage.QuickSetCharacters)
            {
                GUILayout.Label("Quick set characters");
                GUILayout.BeginVertical("box");
                if (GUILayout.Button("lv 2"))
                {
                    // Each button replaces the save's characters with a preset defined in
                    // SaveTrunk. characterLevel is not rebuilt here; only Show refreshes it.
                    saveTrunk.SetLv2TestCharacters();
                }
                if (GUILayout.Button("lv 6"))
                {
                    saveTrunk.SetLv6TestCharacters();
                }
                if (GUILayout.Button("lv 11"))
                {
                    saveTrunk.SetLv11TestCharacters();
                }
                if (GUILayout.Button("lv 15"))
                {
                    saveTrunk.SetLv15TestCharacters();
                }
                if (GUILayout.Button("lv 20"))
                {
                    saveTrunk.SetLv20TestCharacters();
                }
                if (GUILayout.Button("lv 25"))
                {
                    saveTrunk.SetLv25TestCharacters();
                }
                if (GUILayout.Button("lv 28"))
                {
                    saveTrunk.SetLv28TestCharacters();
                }
                if (GUILayout.Button("lv 30"))
                {
                    saveTrunk.SetLv30TestCharacters();
                }
                if (GUILayout.Button("lv 30 Epic"))
                {
                    saveTrunk.SetLv30EpicCharacters();
                }
                if (GUILayout.Button("lv 30 Epic/Legend"))
                {
                    saveTrunk.SetLv30EpicLegendCharacters();
                }
                if (GUILayout.Button("lv 30 Legend"))
                {
                    saveTrunk.SetLv30LegendCharacters();
                }
                if (GUILayout.Button("lv 30 Legend/Unique"))
                {
                    saveTrunk.SetLv30LegendUniqueCharacters();
                }
                if (GUILayout.Button("lv 30 Unique"))
                {
                    saveTrunk.SetLv30UniqueCharacters();
                }
                if (GUILayout.Button("Back"))
                {
                    m_showingSubPage = SubPage.Main;
                }
                GUILayout.EndVertical();
            }
            else if (m_showingSubPage == SubPage.Sound)
            {
                GUILayout.Label("Sound");
                GUILayout.BeginVertical("box");
                // Each channel row is drawn only when that audio source exists, so a missing
                // source hides its slider instead of failing.
                if (Ekho.m_audioSourceMainBGMChannel != null)
                {
                    GUILayout.BeginVertical();
                    GUILayout.BeginHorizontal();
                    GUILayout.Label("BGM", GUILayout.Width(30));
                    // The returned text is discarded, so this field only displays the volume. The
                    // slider below is the only control that changes it.
                    GUILayout.TextField(Ekho.m_audioSourceMainBGMChannel.volume.ToString());
                    GUILayout.EndHorizontal();
                    Ekho.m_audioSourceMainBGMChannel.volume = GUILayout.HorizontalSlider(Ekho.m_audioSourceMainBGMChannel.volume, 0, 1);
                    GUILayout.EndVertical();
                }
                if(Ekho.m_audioSourceSEChannel != null)
                {
                    GUILayout.BeginVertical();
                    GUILayout.BeginHorizontal();
                    GUILayout.Label("SE", GUILayout.Width(30));
                    GUILayout.TextField(Ekho.m_audioSourceSEChannel.volume.ToString());
                    GUILayout.EndHorizontal();
                    Ekho.m_audioSourceSEChannel.volume = GUILayout.HorizontalSlider(Ekho.m_audioSourceSEChannel.volume, 0, 1);
                    GUILayout.EndVertical();
                }
                GUILayout.EndVertical();
                if (GUILayout.Button("Back"))
                {
                    m_showingSubPage = SubPage.Main;
                    // Volume changes take effect live but are stored as preferences only when this
                    // Back button is pressed.
                    Ekho.SaveVolumePref();
                }
            }
            else if (m_showingSubPage == SubPage.QuickAdvanceMode)
            {
                GUILayout.Label("Quick Advance Mode");
                GUILayout.BeginVertical("box");
                if (GUILayout.Button("Quick switch to advance mode."))
                {
                    // QuickSwitchToAdvanceMode saves the progress changes and then quits the
                    // application.
                    QuickSwitchToAdvanceMode();
                }
                GUILayout.EndVertical();
                if (GUILayout.Button("Back"))
                {
                    m_showingSubPage = SubPage.Main;
                }
            }
            
            GUILayout.EndVertical();

            GUILayout.FlexibleSpace();
            GUILayout.EndScrollView();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.EndArea();
        }
    }

    /// <summary>
    /// Parses a string as an integer and returns 0 for anything that fails to parse, such as "",
    /// "12a" or a value that overflows Int32, so the GUI binding lines never throw.
    /// </summary>
    int STI(string input)
    {
        int n = 0;
        if (Int32.TryParse(input, out n))
        {
            return n;
        }
        else
            return 0;
    }

    /// <summary>
    /// Applies a Close request outside OnGUI: it hides the panel, notifies the camp that the NPC
    /// action has ended, and clears the flag so this runs only once per press.
    /// </summary>
    void Update()
    {
        if (m_isPressCloseButton)
        {
            m_isShowing = false;
            if (m_camp != null)
            {
                m_camp.OnNPCActionEnd();
            }
            m_isPressCloseButton = false;
        }
    }

    /// <summary>
    /// Checks, in order: the equipment ID is not empty, the equipment exists in Hermes, and, if an
    /// addition ID was typed, the addition also exists. Any failed check logs a message and adds
    /// nothing. On success both ID buffers are cleared so the next entry starts fresh.
    /// </summary>
    void GenerateEquipmentIntoSaveTrunk()
    {
        if (!string.IsNullOrEmpty(m_newEqID))
        {
            if (Hermes.GetEquipmentData(m_newEqID) != null)
            {
                if (!string.IsNullOrEmpty(m_newAdditionID))
                {
                    if (Hermes.GetAdditionData(m_newAdditionID) != null)
                    {
                        SaveTrunk saveTrunk = SLWiz.GetSave();
                        // AddEquipmentToStorage signals failure with -1; any other return counts
                        // as success.
                        if (saveTrunk.AddEquipmentToStorage(m_newEqID, m_newAdditionID) != -1)
                        {
                            Console.Out("[" + m_newEqID + ":" + m_newAdditionID + "] added. Storage count: " + saveTrunk.m_storage.Count.ToString());
                            m_newEqID = string.Empty;
                            m_newAdditionID = string.Empty;
                        }
                        else
                            Console.Out("Add eq failed!");
                    }
                    else
                        Console.Out("[Error]: [" + m_newAdditionID + "] id not exist!");
                }
                else
                {
                    SaveTrunk saveTrunk = SLWiz.GetSave();
                    // An empty addition ID is passed as string.Empty, which adds the equipment
                    // with no addition. This branch then persists the storage with SaveStorage.
                    if (saveTrunk.AddEquipmentToStorage(m_newEqID, string.Empty) != -1)
                    {
                        saveTrunk.SaveStorage();
                        Console.Out("[" + m_newEqID + "] added. Storage count: " + saveTrunk.m_storage.Count.ToString());
                        m_newEqID = string.Empty;
                        m_newAdditionID = string.Empty;
                    }
                    else
                        Console.Out("Add eq failed!");
                }
            }
            else
                Console.Out("[Error]: [" + m_newEqID + "] id not exist!");
        }
        else
            Console.Out("Eq ID is empty.");
    }

    /// <summary>
    /// The index text must be non-empty and parse as an integer. The range check is left to
    /// DeleteEquipmentFromStorage, and its false result is reported as an illegal index, the same
    /// as a parse failure.
    /// </summary>
    void DeleteEqAtIndex()
    {
        if (!string.IsNullOrEmpty(m_deleteIndex))
        {
            int index = 0;
            if (Int32.TryParse(m_deleteIndex, out index))
            {
                SaveTrunk saveTrunk = SLWiz.GetSave();
                if (saveTrunk.DeleteEquipmentFromStorage(index))
                {
                    Console.Out("Delete success! Storage count: " + saveTrunk.m_storage.Count.ToString());
                    m_deleteIndex = string.Empty;
                }
                else
                    Console.Out("Illegal index: " + m_deleteIndex);
            }
            else
            {
                Console.Out("Illegal index: " + m_deleteIndex);
            }
        }
        else
            Console.Out("Index is empty.");
    }

    /// <summary>
    /// Previews a stage's background and stage setup without touching saved progress. Chapter and
    /// section must be non-empty integers. The line field has no separate empty check, but an empty
    /// string fails TryParse and is reported as an illegal LineType.
    /// </summary>
    void SwitchToSpecificProgressBG()
    {
        if (!string.IsNullOrEmpty(m_switchChapter))
        {
            if (!string.IsNullOrEmpty(m_switchSection))
            {
                int line = 0;
                int chapter = 0;
                int section = 0;
                if (Int32.TryParse(m_switchChapter,out chapter))
                {
                    if (Int32.TryParse(m_switchSection, out section))
                    {
                        if (Int32.TryParse(m_switchLineType, out line))
                        {
                            if (m_camp != null)
                            {
                                SectionData sectionData = Hermes.GetSectionData((ChapterCollection.LineType)line, chapter, section);
                                m_camp.SetCampBG(sectionData);
                            }
                            if (m_levelDirector != null)
                            {
                                m_levelDirector.SetStage((ChapterCollection.LineType)line, chapter, section);
                            }
                        }
                        else
                            Console.Out("LineType string illegal.");
                    }
                    else
                        Console.Out("Section string illegal.");
                }
                else
                    Console.Out("Chapter string illegal.");
            }
            else
                Console.Out("Section string is empty.");
        }
        else
            Console.Out("Chapter string is empty.");
    }

    /// <summary>
    /// Validates both buffers, reporting emptiness before parse errors and chapter before section.
    /// It then writes the main-line chapter and section and saves them in one call, so an invalid
    /// field leaves the save unchanged.
    /// </summary>
    void SetSaveMainProgress()
    {
        if (!string.IsNullOrEmpty(m_saveChapter))
        {
            if (!string.IsNullOrEmpty(m_saveSection))
            {
                int chapter = 0;
                int section = 0;
                if (Int32.TryParse(m_saveChapter, out chapter))
                {
                    if (Int32.TryParse(m_saveSection, out section))
                    {
                        // Apply save
                        {
                            saveTrunk.m_chapterProgress = chapter;
                            saveTrunk.m_sectionProgress = section;
                            saveTrunk.SaveNormalProgress();
                        }
                    }
                    else
                        Console.Out("Section string illegal.");
                }
                else
                    Console.Out("Chapter string illegal.");
            }
            else
                Console.Out("Section string is empty.");
        }
        else
            Console.Out("Chapter string is empty.");
    }

    /// <summary>
    /// Same validation order as SetSaveMainProgress, but it writes the advance-mode chapter and
    /// section and saves them with SaveAdvanceProgress.
    /// </summary>
    void SetSaveAdvanceProgress()
    {
        if (!string.IsNullOrEmpty(m_saveAdvanceChapter))
        {
            if (!string.IsNullOrEmpty(m_saveAdvanceSection))
            {
                int chapter = 0;
                int section = 0;
                if (Int32.TryParse(m_saveAdvanceChapter, out chapter))
                {
                    if (Int32.TryParse(m_saveAdvanceSection, out section))
                    {
                        // Apply save
                        {
                            saveTrunk.m_advanceChapterProgress = chapter;
                            saveTrunk.m_advanceSectionProgress = section;
                            saveTrunk.SaveAdvanceProgress();
                        }
                    }
                    else
                        Console.Out("Section string illegal.");
                }
                else
                    Console.Out("Chapter string illegal.");
            }
            else
                Console.Out("Section string is empty.");
        }
        else
            Console.Out("Chapter string is empty.");
    }

    /// <summary>
    /// The index comes from the Progress page buttons (0 to 3) and selects both the text buffer and
    /// the slot in the save's sub-line progress array.
    /// </summary>
    void SetSaveSubProgress(int index)
    {
        if (!string.IsNullOrEmpty(m_saveSubChapterSection[index]))
        {
            int section = 0;
            if (Int32.TryParse(m_saveSubChapterSection[index], out section))
            {
                // Apply save
                {
                    saveTrunk.m_subLineProgress[index] = section;
                    saveTrunk.SaveNormalSubLineProgresses();
                }
            }
            else
                Console.Out("Section string illegal.");
        }
        else
            Console.Out("Section string is empty.");
    }

    /// <summary>
    /// Advance-mode counterpart of SetSaveSubProgress. It writes one slot of the advance sub-line
    /// progress array and saves all advance sub-line progress.
    /// </summary>
    void SetSaveAdvanceSubProgress(int index)
    {
        if (!string.IsNullOrEmpty(m_saveAdvanceSubChapterSection[index]))
        {
            int section = 0;
            if (Int32.TryParse(m_saveAdvanceSubChapterSection[index], out section))
            {
                // Apply save
                {
                    saveTrunk.m_advanceSubLineProgress[index] = section;
                    saveTrunk.SaveAdvanceSubLineProgresses();
                }
            }
            else
                Console.Out("Section string illegal.");
        }
        else
            Console.Out("Section string is empty.");
    }

    /// <summary>
    /// Writes and saves the cash value, then updates the camp's cash display so the new amount
    /// shows without reloading. Values beyond Int32 range fail to parse and are reported as
    /// illegal.
    /// </summary>
    void SetCash()
    {
        if (!string.IsNullOrEmpty(m_cash))
        {
            int cash = 0;
            if (Int32.TryParse(m_cash, out cash))
            {
                saveTrunk.m_cash = cash;
                saveTrunk.SaveCash();
                if (m_camp != null)
                {
                    m_camp.m_cashDisplay.SetDisplayValue(cash);
                }
            }
            else
                Console.Out("Cash string illegal.");
        }
        else
            Console.Out("Cash string is empty.");
    }

    /// <summary>
    /// Sets and saves the carry count of the combat item edited by the Sushi count row.
    /// </summary>
    void SetSushiCount()
    {
        if (!string.IsNullOrEmpty(m_sushiCount))
        {
            int sushiCount = 0;
            if (Int32.TryParse(m_sushiCount, out sushiCount))
            {
                saveTrunk.m_combatItemCarryCount = sushiCount;
                saveTrunk.SaveCombatItemCarryCount();
            }
            else
                Console.Out("SushiCount string illegal.");
        }
        else
            Console.Out("SushiCount string is empty.");
    }

    /// <summary>
    /// Sets and saves the level of the same combat item.
    /// </summary>
    void SetSushiLevel()
    {
        if (!string.IsNullOrEmpty(this.m_sushiLevel))
        {
            int sushiLevel = 0;
            if (Int32.TryParse(this.m_sushiLevel, out sushiLevel))
            {
                saveTrunk.m_combatItemLevel = sushiLevel;
                saveTrunk.SaveCombatItemLevel();
            }
            else
                Console.Out("SushiLevel string illegal.");
        }
        else
            Console.Out("SushiLevel string is empty.");
    }

    /// <summary>
    /// The parsed time is sent to whichever of the camp and level director is assigned; with
    /// neither assigned, valid input does nothing.
    /// </summary>
    void SetToCampTime()
    {
        if (!string.IsNullOrEmpty(m_setCampTime))
        {
            int time = 0;
            if (Int32.TryParse(m_setCampTime, out time))
            {
                if (m_camp != null)
                {
                    m_camp.SetCampTimeAmbient(time);
                }
                if (m_levelDirector != null)
                {
                    m_levelDirector.SetTimeAmbient(time);
                }
                
            }
            else
                Console.Out("Time string illegal.");
        }
        else
            Console.Out("Time string is empty.");
    }

    /// <summary>
    /// Empties the equipment storage of a freshly fetched save object.
    /// </summary>
    void ClearStorage()
    {
        SaveTrunk saveTrunk = SLWiz.GetSave();
        saveTrunk.EmptyStorage();
    }

    /// <summary>
    /// Removes armor, weapon and trinket from every character in the save's list, in that order per
    /// character.
    /// </summary>
    void ClearCharacterEquipments()
    {
        SaveTrunk saveTrunk = SLWiz.GetSave();
        for (int i = 0; i < saveTrunk.m_characterList.Count; i++)
        {
            saveTrunk.m_characterList[i].RemoveArmor();
            saveTrunk.m_characterList[i].RemoveWeapon();
            saveTrunk.m_characterList[i].RemoveTrinket();
        }
    }

    /// <summary>
    /// The new character is appended with the fixed arguments shown, and level 1 is appended to
    /// characterLevel to keep the two lists the same length.
    /// </summary>
    void AddNewUnit()
    {
        saveTrunk.AddCharacter(newUnitID, 0, -1, -1, 0);
        characterLevel.Add(1);
    }

    /// <summary>
    /// Sets a character's experience to the total required for the typed level. Level 5, for
    /// example, sets it to RequireTotalExpForLevel(4), the total defined for index 4.
    /// </summary>
    void SetCharacterExpByLevel(int i)
    {
        saveTrunk.m_characterList[i].m_experience = (int)(GameDef.RequireTotalExpForLevel(characterLevel[i] - 1));
        // Dropping keyboard focus makes a focused text field stop showing its edit buffer, so the
        // Exp field redraws with the newly computed value.
        GUI.FocusControl(string.Empty);
    }

    /// <summary>
    /// Writes fixed progress: main line chapter 8 section 1, every main sub-line at 6, advance line
    /// chapter 1 section 1, and every advance sub-line at 6. It also sets the advance-mode switch
    /// flag. Each part is saved immediately after it is written.
    /// </summary>
    void QuickSwitchToAdvanceMode()
    {
        saveTrunk.m_chapterProgress = 8;
        saveTrunk.m_sectionProgress = 1;
        saveTrunk.SaveNormalProgress();
        for (int i = 0; i < saveTrunk.m_subLineProgress.Length; i++)
        {
            saveTrunk.m_subLineProgress[i] = 6;
        }
        saveTrunk.SaveNormalSubLineProgresses();
        // Advance
        saveTrunk.m_advanceChapterProgress = 1;
        saveTrunk.m_advanceSectionProgress = 1;
        saveTrunk.SaveAdvanceProgress();
        for (int i = 0; i < saveTrunk.m_advanceSubLineProgress.Length; i++)
        {
            saveTrunk.m_advanceSubLineProgress[i] = 6;
        }
        saveTrunk.SaveAdvanceSubLineProgresses();
        saveTrunk.m_hasSwitchToInstanceMode = true;
        saveTrunk.SaveAdvanceModeSwitcher();

        // Quits the application after all the saves above. In the Unity editor this call is
        // ignored, and play continues with the modified save.
        Application.Quit();
    }

    /// <summary>
    /// DropLootHelper fills both strings through ref parameters. The result is logged and added to
    /// storage without the existence checks used by GenerateEquipmentIntoSaveTrunk.
    /// </summary>
    void GenerateRandomSouvenir()
    {
        string id = string.Empty;
        string addition = string.Empty;
        DropLootHelper.GetRandomSouvenir(ref id, ref addition);

        Debug.Log("Add: " + id + " | " + addition);
        saveTrunk.AddEquipmentToStorage(id, addition);
    }
}
