using UnityEngine;

public class TitleSceneMage : SceneMage
{
	// Local-play variables
	private bool m_selfInitializing;

	#region External Functionality
	// ========================================
	// External Functionality
	// ========================================
	//
	// The GameWiz flow is:
	//
	//   GameWiz.Start() (logo)
	//   GameWiz.SwitchScene("Title")
	//   TitleSceneMage.InitialScene()  (called by GameWiz)
	//   TitleSceneMage.HideLoadingDone()  (called by GameWiz)
	//   language selection on the first launch, then GameWiz.SwitchScene("Camp")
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

		// Back from the camp a loading screen is shown: GameWiz hides it when notified
		bool loadingShown = FindObjectOfType(typeof(Loading)) != null;

		// Notify GameWiz to get ready
		m_gameWizRef.SceneMageReady();

		// After the logo no loading is shown: fade the black screen out here
		// (GameWiz does it by itself when a mage woke it up)
		if (!m_selfInitializing && !loadingShown)
		{
			m_gameWizRef.HideLoading();
		}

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
			m_selfInitializing = true;
			UnityEngine.Object gameWizPrefab = Resources.Load(ResourcePath.GameWizPrefab);
			GameObject gameWiz = Instantiate(gameWizPrefab) as GameObject;
			GameWiz gameWizScript = gameWiz.GetComponent<GameWiz>();
			gameWizScript.WakeUp(this);
		}
	}

	public override void HideLoadingDone()
	{
		m_sceneFadeDone = true;

		// The first launch asks for the language
		if (SLWiz.GetSave().m_hasDoneFirstTimeSelectLang == false)
		{
			GameObject go = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "LangSelectDialog")) as GameObject;
			go.transform.parent = Camera.main.transform;
			go.transform.localPosition = new Vector3(0.0f, 0.0f, 500.0f);
			go.GetComponent<LangSelectDialog>().Show(OnLangSelectDone);

			// SE
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_openWindowSE);
		}
		else
		{
			GoCamp();
		}
	}

	private void OnLangSelectDone()
	{
		SaveTrunk save = SLWiz.GetSave();
		save.m_hasDoneFirstTimeSelectLang = true;
		save.SaveHasDoneFirstTimeSelectLang();

		GoCamp();
	}

	private void GoCamp()
	{
		m_gameWizRef.ShowLoading();
		Invoke("GoCampScene", 2.0f);
	}

	private void GoCampScene()
	{
		Ekho.CleanUp();
		Hermes.ClearCache();
		Resources.UnloadUnusedAssets();
		m_initialized = false;
		m_gameWizRef.SwitchScene("Camp");
	}
	#endregion
}
