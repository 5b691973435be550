// The game's scenes as the stand-in engine builds them: each scene's mage as a blank tree (DESIGN.md), plus
// only what a blank tree cannot stand for: objects the code finds by name or tag, the length of arrays the
// code indexes, and the audio sources Ekho takes by count.
using UnityEngine;

public static partial class Scenes
{
    public const string Boot = "Boot";

    public static void Register()
    {
        PlayerLoop.RegisterScene(Boot, BuildBoot);
        PlayerLoop.RegisterScene("Empty", () => { });
        PlayerLoop.RegisterScene("Title", () => BuildScene<TitleSceneMage>("TitleSceneMage", null));
        PlayerLoop.RegisterScene("Camp", BuildCamp);
        PlayerLoop.RegisterScene("Play", BuildPlay);
        Prefabs.Register();
    }

    // The boot scene: GameWiz (kept across scenes) with its cameras, and the logo.
    static void BuildBoot()
    {
        GameObject gameWiz = Blank.Create("_GameWiz");
        new GameObject("WizCam").AddComponent<Camera>().transform.parent = gameWiz.transform;
        // The logo's animation: its events run LogoAni (the fades and the slash), as the art's clip does.
        GameObject logoCam = Blank.Create("LogoCam");
        logoCam.GetComponent<LogoAni>();
        logoCam.GetComponent<Animation>().clip = Prefabs.Clip("Logo", 4f, Prefabs.Event("FadeInBG", 0f), Prefabs.Event("FadeInLogo", 0.3f),
            Prefabs.Event("PlaySlash", 0.6f), Prefabs.Event("FadeInUni", 1.2f), Prefabs.Event("FadeOutLogo", 3.3f), Prefabs.Event("FadeOutBG", 3.6f));
        BuildShared();
        gameWiz.GetComponent<GameWiz>();
    }

    // What every scene holds beside its mage: the main camera, the sound manager with its three channels,
    // and the camera GameWiz looks for when a mage wakes it up.
    static void BuildShared()
    {
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        GameObject ekho = new GameObject("Ekho");
        for (int i = 0; i < 3; i++) ekho.AddComponent<AudioSource>();
        ekho.AddComponent<Ekho>();
        if (GameObject.Find("WizCam") == null) new GameObject("WizCam").AddComponent<Camera>();
        new GameObject("UIRoot").AddComponent<UIRoot>();
    }

    // The scene's mage as a blank tree, tagged as GameWiz looks for it; setup runs before anything wakes.
    static T BuildScene<T>(string name, System.Action<T> setup) where T : SceneMage
    {
        BuildShared();
        GameObject root = Blank.Create(name);
        root.SetActive(false);
        root.tag = "SceneMage";
        T mage = root.GetComponent<T>();
        if (setup != null) setup(mage);
        root.SetActive(true);
        return mage;
    }

    static void BuildCamp()
    {
        BuildScene<CampSceneMage>("CampSceneMage", mage =>
        {
            Camp camp = mage.m_camp;
            camp.m_NPCs = Children<NPC>(camp.gameObject, "NPC", 10);
            camp.m_campFire = Objects(camp.gameObject, "CampFire", 2);
            camp.m_campBGLayer1 = Children<tk2dSprite>(camp.gameObject, "BGLayer1_", 2);
            camp.m_campBGLayer2_U = Children<tk2dSprite>(camp.gameObject, "BGLayer2U_", 2);
            camp.m_campBGLayer2_B = Children<tk2dSprite>(camp.gameObject, "BGLayer2B_", 2);
            camp.m_campLog = Objects(camp.gameObject, "CampLog", 2);
            camp.m_jizos = Objects(camp.gameObject, "Jizo", 2);
            // What the save's progress turns on starts off; the camp takes taps once it is open (Camp.Initial).
            foreach (GameObject jizo in camp.m_jizos) jizo.SetActive(false);
            camp.m_flagObject.gameObject.SetActive(false);
            camp.collider.enabled = false;
            // What only the camp's ray finds: the line trigger in front of the camp (shown while an NPC speaks), the
            // tent, and the shop and more-games buttons on their displays. The camp's own collider is the ground.
            camp.m_npcLineTrigger.GetComponent<NPCLineTrigger>();
            camp.m_npcLineTrigger.SetActive(false);
            camp.m_tent.GetComponent<Tent>();
            Blank.CreateChild<ShopButton>(camp.m_shopbtnDisplay.gameObject, "ShopButton");
            Blank.CreateChild<MoregameButton>(camp.m_moregamebtnbtnDisplay.gameObject, "MoregameButton");
            Blank.CreateChild<MoregameButton2>(camp.m_moregamebtnbtnDisplay.gameObject, "MoregameButton2");
            SetupCampMenus(camp);
            // The level director belongs to the Play scene: the debug menu's reference is empty in the camp.
            Object.DestroyImmediate(camp.m_crashMaker.m_levelDirector.gameObject);
            camp.m_crashMaker.m_levelDirector = null;
        });
    }

    // Up to five units in the team (Arena's assemble positions); two skills and one combat item each.
    const int TeamSize = 5;

    static void BuildPlay()
    {
        BuildScene<PlaySceneMage>("PlaySceneMage", mage =>
        {
            LevelDirector levelDirector = mage.m_levelDirector;
            // The camp belongs to the Camp scene: the debug menu's reference is empty in a level.
            Object.DestroyImmediate(levelDirector.m_crashMaker.m_camp.gameObject);
            levelDirector.m_crashMaker.m_camp = null;
            Arena arena = levelDirector.m_arena;
            arena.m_uiTeamList.m_teamUnits = Children<UIArenaTeamUnit>(arena.m_uiTeamList.gameObject, "TeamUnit", TeamSize);
            arena.m_uiActionButtonSet.m_unitActionButtons = Children<UIUnitActionButtons>(arena.m_uiActionButtonSet.gameObject, "UnitActionButtons", TeamSize);
            foreach (UIUnitActionButtons buttons in arena.m_uiActionButtonSet.m_unitActionButtons)
            {
                buttons.m_skillButtons = Children<UISkillButton>(buttons.gameObject, "SkillButton", 2);
                buttons.m_combatItemButtons = Children<UICombatItemButton>(buttons.gameObject, "CombatItemButton", 1);
            }
            UIArenaScoreBoardBody scoreBoardBody = levelDirector.m_arenaScoreBoard.m_scoreBoardBody;
            scoreBoardBody.m_arenaScoreBoardCharacters = Children<UIArenaScoreBoardCharacter>(scoreBoardBody.gameObject, "Character", TeamSize);
            scoreBoardBody.gameObject.SetActive(false);
            SetupPlay(mage);
        });
    }

    // What the camp's menus and the level hold beyond a blank tree: in Scenes.Menus.cs and Scenes.Play.cs.
    static partial void SetupCampMenus(Camp camp);
    static partial void SetupPlay(PlaySceneMage mage);

    public static T[] Children<T>(GameObject parent, string name, int count) where T : Component
    {
        T[] children = new T[count];
        for (int i = 0; i < count; i++) children[i] = Blank.CreateChild<T>(parent, name + i);
        return children;
    }

    public static GameObject[] Objects(GameObject parent, string name, int count)
    {
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++) children[i] = Blank.CreateChild(parent, name + i);
        return children;
    }
}
