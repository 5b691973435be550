using UnityEngine;

public class PlaySceneMage : SceneMage
{
	// Scene object references
	public LevelDirector m_levelDirector;

	// Local-play variables
	private bool m_levelPlaying;

	void Update()
	{
		if (m_levelPlaying)
		{
			m_levelDirector.Run(Time.deltaTime);
		}
	}

	#region External Functionality
	// ========================================
	// External Functionality
	// ========================================
	//
	// The GameWiz flow is:
	//
	//   CampSceneMage sets CrossSceneVars, GameWiz.SwitchScene("Play")
	//   PlaySceneMage.InitialScene()  (called by GameWiz): preload the section
	//   PlaySceneMage.HideLoadingDone()  (called by GameWiz): play the level
	//   level finished: GameWiz.SwitchScene("Camp")
	// ========================================

	void Start()
	{
		// Multi-scene direct-play test
		Invoke("TrySelfInitialize", 2.0f);
	}

	public override bool InitialScene(GameWiz gameWiz)
	{
		OrthSizeAdjuster.Work();

		// Localization
		LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInSceneByUsingLanguage();

		// GameWiz object
		m_gameWizRef = gameWiz;

		// Opened directly: no section chosen in Camp, play the last played one
		if (CrossSceneVars.SelectChapter < 0)
		{
			SaveTrunk save = SLWiz.GetSave();
			CrossSceneVars.Mode = save.m_hasSwitchToInstanceMode ? SectionData.Mode.Advance : SectionData.Mode.Story;
			CrossSceneVars.LineType = save.m_lastPlayedLineType;
			CrossSceneVars.SelectChapter = save.m_lastPlayedChapter;
			CrossSceneVars.SelectSection = save.m_lastPlayedSection;
		}

		SectionData sectionData = Hermes.GetSectionData(CrossSceneVars.LineType, CrossSceneVars.SelectChapter, CrossSceneVars.SelectSection);
		if (sectionData == null)
		{
			CrossSceneVars.LineType = ChapterCollection.LineType.Main;
			CrossSceneVars.SelectChapter = 1;
			CrossSceneVars.SelectSection = 1;
			sectionData = Hermes.GetSectionData(CrossSceneVars.LineType, CrossSceneVars.SelectChapter, CrossSceneVars.SelectSection);
		}

		// Level
		m_levelDirector.SetLevelFinishDelegate(OnLevelFinish);
		m_levelDirector.Preload(CrossSceneVars.LineType, sectionData, CrossSceneVars.SelectChapter, CrossSceneVars.SelectSection, CrossSceneVars.Mode);

		// Notify GameWiz to get ready
		m_gameWizRef.SceneMageReady();

		// Local-play variables
		m_initialized = true;

		return true;
	}

	public override bool CleanUpScene()
	{
		return true;
	}

	private void TrySelfInitialize()
	{
		if (m_initialized == false)
		{
			UnityEngine.Object gameWizPrefab = Resources.Load(ResourcePath.GameWizPrefab);
			GameObject gameWiz = Instantiate(gameWizPrefab) as GameObject;
			GameWiz gameWizScript = gameWiz.GetComponent<GameWiz>();
			gameWizScript.WakeUp(this);
		}
	}

	public override void HideLoadingDone()
	{
		m_sceneFadeDone = true;

		m_levelPlaying = true;
		m_levelDirector.Play();
	}

	// Won, failed or retreated: back to Camp
	private void OnLevelFinish(bool win)
	{
		m_levelPlaying = false;

		// A retreat or a loss leaves the fast battle speed on: the camp runs at normal speed
		m_levelDirector.m_arena.SwitchBackToNormalSpeed();

		// Counts a play for GameWiz's ad
		m_gameWizRef.isOverAD = true;

		m_gameWizRef.ShowLoading();
		Invoke("GoCampScene", 2.0f);
	}

	private void GoCampScene()
	{
		Ekho.CleanUp();
		Hermes.ClearCache();
		DropLootHelper.ClearCache();
		Resources.UnloadUnusedAssets();
		m_initialized = false;
		m_gameWizRef.SwitchScene("Camp");
	}
	#endregion
}
