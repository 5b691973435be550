/*
 * Runs the camp scene. GameWiz calls InitialScene, which preloads the camp from the save, applies
 * the character patches and reports ready. After the loading fade, HideLoadingDone either plays
 * the chapter title and chapter plot before InitialCamp, or calls InitialCamp directly.
 * m_campInitialed gates Escape handling. A single press opens a back-to-title dialog once 0.4 s
 * pass, and two presses within 0.4 s open the leave-game dialog or an SDK exit screen. Leaving for
 * the Play or Title scene chains Invoke delays, shows loading, and clears Ekho, Hermes and
 * DropLootHelper caches before GameWiz switches scenes.
 */
using UnityEngine;

public class CampSceneMage : SceneMage
{
	// Scene object references
	public Camp m_camp;

	// Local-play variables
	private PlotDialogue m_plotDialogue;
	/// <summary>
	/// Set only while the chapter title animation is on screen. OnPlayChapterTitleFinish destroys
	/// it and clears the reference.
	/// </summary>
	private ChapterTitle m_chapterTitle;
	/// <summary>
	/// While true, Escape presses are not counted and neither dialog opens.
	/// </summary>
	private bool m_showingDialog;
	/// <summary>
	/// Time of the last Escape release that did not complete a double press. It anchors the 0.4 s
	/// window.
	/// </summary>
	private float m_lastEscPressTime;
	/// <summary>
	/// False until InitialCamp runs, and false again once a section is chosen, so Escape is ignored
	/// during intros and scene exits.
	/// </summary>
	private bool m_campInitialed;
	private SelectDialog m_leaveGameDialog;
	private SelectDialog m_backToTitleDialog;
	private bool onbtndown = false;
	private float timer = 0;
	/// <summary>
	/// Counts Escape releases toward a single or double press. It never goes above 2 and resets to
	/// 0 after either action fires.
	/// </summary>
	private int m_escPressCount = 0;
	void Awake()
	{
		// Seeds the window with the scene start time, so the first press is measured against it.
		m_lastEscPressTime = Time.time;
	}

	void Update()
	{
		if (m_campInitialed)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
						// Presses are not counted while a dialog is open.
						if (m_escPressCount < 2 && !m_showingDialog) {
								m_escPressCount++;
						}

						float currentTime = Time.time;
						// A release within 0.4 s of the recorded time counts as a double press. A
						// double press made while a dialog is open only resets the count.
						if (currentTime - m_lastEscPressTime <= 0.4f) {
								if (!m_showingDialog) {
										// The "cmcc" channel gets the SDK's exit screen instead of
										// the in-game dialog. The flag stays set until
										// OnSDKExitGameClosed runs.
										if (PersistentManager<AriesGame>.Instance.publishChannelName.Equals ("cmcc")) {
												//显示退出的sdk界面
												PersistentManager<AriesGame>.Instance.showSDKExitGame (new AriesGame.OnExitGameCallBackDelegate (OnSDKExitGameClosed));
												m_showingDialog = true;

										} else {
												ShowLeaveGameDialog ();
										}
								} else {
				
								}
								m_escPressCount = 0;
						} else {
								// The time is recorded only for presses that did not complete a
								// double press. This makes the next release the candidate second
								// press.
								m_lastEscPressTime = Time.time;
						}
				}
				// Runs every frame, not only on key release, so the single-press action waits
				// until the 0.4 s double-press window has expired. For example, a release at
				// t=10.0 opens the back-to-title dialog on the first frame after t=10.4, unless a
				// second release came first.
				if (m_escPressCount == 1 &&
						Time.time - m_lastEscPressTime > 0.4f
						&& !m_showingDialog) {
						ShowBackToTitleDialog ();
						m_escPressCount = 0;
				}
		}
	}

	/// <summary>
	/// Clears the dialog flag so Escape works again. The result string is not read.
	/// </summary>
	private void OnSDKExitGameClosed(string result){
		Debug.Log("----------do m_showingDialog=hide");
		m_showingDialog = false;
	}

	#region Leave Game Dialog
	public void ShowLeaveGameDialog()
	{
		// The flag is set before the prefab is checked. If the SelectDialog component is missing,
		// it stays true and Escape remains blocked.
		m_showingDialog = true;

		GameObject go = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog")) as GameObject;
		go.transform.parent = Camera.main.transform;
		// Parented to the main camera at local z 500, so the dialog follows the camera and sits in
		// front of it.
		go.transform.localPosition = new Vector3(0.0f, 0.0f, 500.0f);
		m_leaveGameDialog = go.GetComponent<SelectDialog>();
		if (m_leaveGameDialog != null)
		{
			string msg = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Confirm_Leave_Game");
			string leftText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "No");
			string rightText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Yes");
			m_leaveGameDialog.Show(msg, leftText, rightText, OnLeaveGameSelected);

			// SE
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_openWindowSE);
		}
	}

	public void HideLeaveGameDialog()
	{
		m_showingDialog = false;
		if (m_leaveGameDialog != null)
		{
			m_leaveGameDialog.Hide();
		}
	}

	/// <summary>
	/// The left (No) button only closes the dialog. Any other button quits the application.
	/// </summary>
	private void OnLeaveGameSelected(SelectDialog.ButtonType btnType)
	{
		m_showingDialog = false;

		// SE
		SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		Ekho.PlaySound(soundSpecific.m_closeWindowSE);

		if (btnType == SelectDialog.ButtonType.ButtonTypeLeft)
		{

		}
		else
		{
			Application.Quit();
		}
	}
	#endregion

	#region Back To Title Dialog
	public void ShowBackToTitleDialog()
	{
		// Same setup as the leave-game dialog, with the flag set before the component check.
		m_showingDialog = true;

		GameObject go = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "SelectDialog")) as GameObject;
		go.transform.parent = Camera.main.transform;
		go.transform.localPosition = new Vector3(0.0f, 0.0f, 500.0f);
		m_backToTitleDialog = go.GetComponent<SelectDialog>();
		if (m_backToTitleDialog != null)
		{
			string msg = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Confirm_Back_Title");
			string leftText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "No");
			string rightText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Yes");
			m_backToTitleDialog.Show(msg, leftText, rightText, OnBackToTitleSelected);

			// SE
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_openWindowSE);
		}
	}

	public void HideBackToTitleDialog()
	{
		m_showingDialog = false;
		if (m_backToTitleDialog != null)
		{
			m_backToTitleDialog.Hide();
		}
	}

	/// <summary>
	/// Any button other than the left one starts BackToTitle, which leaves for the Title scene
	/// after its delays.
	/// </summary>
	private void OnBackToTitleSelected(SelectDialog.ButtonType btnType)
	{
		m_showingDialog = false;

		// SE
		SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		Ekho.PlaySound(soundSpecific.m_closeWindowSE);		
		
		if (btnType == SelectDialog.ButtonType.ButtonTypeLeft)
		{
		
		}
		else
		{
			BackToTitle();
		}
	}
	#endregion
	
	#region External Functionality
	// ========================================
	// External Functionality
	// ========================================	
	//
	// The GameWiz flow is:
	//
	//   GameWiz.WakeUp()
	//   GameWiz.SwitchScene("Camp")
	//   CampSceneMage.InitialScene()  (called by GameWiz)
	//   CampSceneMage.CleanUpScene()  (called by GameWiz)
	//   goto to line 3
	//
	// It would suffice to use Awake() directive, but
	// I adopt "explicit sequence call" to give a clearer
	// outline of things. Manaul calling these handy
	// GameWiz functions also allows me to adjust caller
	// and callee flexibly if there are future changes.
	// ========================================	

	void Start()
	{
		// Multi-scene direct-play test
		Invoke("TrySelfInitialize", 2.0f);
	}

	/// <summary>
	/// The order matters. The save must be preloaded and patched before SceneMageReady tells
	/// GameWiz to continue, and m_initialized is set last, so TrySelfInitialize sees the scene as
	/// initialized.
	/// </summary>
	public override bool InitialScene(GameWiz gameWiz)
	{	
		// -> 2012.06.14 Adjust Main Camera Size "For 4:3"
		OrthSizeAdjuster.Work();
		
		// Localization
		LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInSceneByUsingLanguage();

		// GameWiz object
		m_gameWizRef = gameWiz;

		// Camp
		SaveTrunk save = SLWiz.GetSave();
		// Preload takes the save's progress, last played level and cash. Interaction waits for
		// InitialCamp.
		m_camp.Preload(save.m_chapterProgress, save.m_sectionProgress, save.m_lastPlayedLineType, save.m_lastPlayedChapter, save.m_lastPlayedSection, save.Cash());

		// 如果有完成到3-E將屬性點加到6號 ！
		PatchCheckAddCharacter006();

		// 如果有完成到4-E將屬性點加到12號~
		PatchCheckAddCharacter012();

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

	/// <summary>
	/// Called 2 s after Start. If InitialScene has not run by then, it creates a GameWiz from its
	/// prefab and passes this scene to WakeUp.
	/// </summary>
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

		SaveTrunk save = SLWiz.GetSave();
		// Section 0 below chapter 8 marks a fresh chapter. For example, chapter 3 with section 0
		// plays the title and then the plot before the camp opens.
		if (save.m_sectionProgress == 0 && save.m_chapterProgress < 8)
		{
			// 显示章节描述
			GameObject chapterTitleGo = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.ChapterTitleObjectName)) as GameObject;
			m_chapterTitle = chapterTitleGo.GetComponent<ChapterTitle>();
			m_chapterTitle.PlayChapterTitleAnimation(save.m_chapterProgress, OnPlayChapterTitleFinish);
		}
		else
		{
			// Chapter 8 at section 0 gets no title. Progress moves straight to section 1 with view
			// progress 0 and is saved before the camp opens.
			if (save.m_chapterProgress == 8 && save.m_sectionProgress == 0)
			{
				save.m_sectionProgress = 1;
				save.m_viewProgress = 0;
				save.SaveNormalProgress();
			}
			// 因为现在的游戏流程最后一关是Chapter.D-8[终结先知·虚无]，
			// 直接进入无间地狱模式的前置条件是“完成主线Chapter.D-8”，
			// 所以检查完成主线Chapter.D-8的同时将开启进入无间地狱模式
			if(save.m_advanceSectionProgress == 0)
			{
				save.m_advanceSectionProgress = 1;
				save.SaveAdvanceProgress();
			}

			InitialCamp();
		}
	}

	private void OnPlayChapterTitleFinish()
	{	
		if (m_chapterTitle != null)
		{
			Destroy(m_chapterTitle.gameObject);
			m_chapterTitle = null;
			Resources.UnloadUnusedAssets();
		}
		
		SaveTrunk save = SLWiz.GetSave();
		ChapterData chapterData = Hermes.GetChapterData(ChapterCollection.LineType.Main, save.m_chapterProgress);
		// A chapter with no plot ID moves to section 1 immediately, so the title intro does not
		// repeat on the next visit.
		if (!string.IsNullOrEmpty(chapterData.m_chapterPlotID))
		{
			GameObject plotDialogueGo = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + "PlotDialogue")) as GameObject;
			m_plotDialogue = plotDialogueGo.GetComponent<PlotDialogue>();
			// If the plot cannot start, progress still advances and the camp opens, rather than
			// waiting for a callback that will not come.
			if (!m_plotDialogue.Play(chapterData.m_chapterPlotID, OnChapterPlotFinish))
			{
				save.m_sectionProgress = 1;
				save.SaveNormalProgress();
				InitialCamp();
			}
		}
		else
		{
			save.m_sectionProgress = 1;
			save.m_viewProgress = 0;
			save.SaveNormalProgress();
			InitialCamp();
		}
	}

	private void OnChapterPlotFinish()
	{
		if (m_plotDialogue != null)
		{
			Destroy(m_plotDialogue.gameObject);
			m_plotDialogue = null;
			Resources.UnloadUnusedAssets();
		}
		
		SaveTrunk save = SLWiz.GetSave();
		// Moving to section 1 before InitialCamp means the next HideLoadingDone skips the intro.
		save.m_sectionProgress = 1;
		save.SaveNormalProgress();
		InitialCamp();
	}

	/// <summary>
	/// The only place that turns Escape handling on.
	/// </summary>
	private void InitialCamp()
	{
		// Local-play variables
		m_campInitialed = true;

		SaveTrunk save = SLWiz.GetSave();
		m_camp.Initial(save.m_chapterProgress, save.m_sectionProgress, save.m_lastPlayedLineType, save.m_lastPlayedChapter, save.m_lastPlayedSection);
	}

	/// <summary>
	/// Disables Escape, records the chosen level in the save and in CrossSceneVars for the Play
	/// scene, and stops music. It then waits 0.5 s for SelectionDone and a further 2 s for
	/// GoPlayScene, so the switch happens 2.5 s after the call.
	/// </summary>
	public void PlayChapterSection(ChapterCollection.LineType lineType, int chapter, int section)
	{
		SaveTrunk save = SLWiz.GetSave();

		m_campInitialed = false;

		// Store last played level
		save.m_lastPlayedLineType = lineType;
		save.m_lastPlayedChapter = chapter;
		save.m_lastPlayedSection = section;
		save.SaveLastPlayedLevel();

		Ekho.StopMusic(true);

		// Cross-scene variables
		if (save.m_hasSwitchToInstanceMode)
		{
			// The mode comes from the save's instance-mode flag, not from the line type passed in.
			CrossSceneVars.Mode = SectionData.Mode.Advance;
		}
		else
		{
			CrossSceneVars.Mode = SectionData.Mode.Story;
		}
		CrossSceneVars.LineType = lineType;
		CrossSceneVars.SelectChapter = chapter;	
		CrossSceneVars.SelectSection = section;
		
		// Loading out
		Invoke("SelectionDone", 0.5f);
	}	

	private void HideWorkingBlocker()
	{
		Notify.HideWorkingBlocker();
	}

	private void SelectionDone()
	{
		m_gameWizRef.ShowLoading();
		Invoke("GoPlayScene", 2.0f);
	}
		
	/// <summary>
	/// Clears the audio, Hermes and drop-rate caches and unloads assets so the next scene reloads
	/// them. Resetting m_initialized lets this scene initialize again on a later visit.
	/// </summary>
	private void GoPlayScene()
	{
		Ekho.CleanUp();
		Hermes.ClearCache();
		DropLootHelper.ClearCache();
		Resources.UnloadUnusedAssets();
		m_initialized = false;
		m_gameWizRef.SwitchScene("Play");
	}

	/// <summary>
	/// Shows loading and then switches to Title after 2 s, with the same cleanup as the Play path.
	/// </summary>
	private void BackToTitle()
	{
		m_gameWizRef.ShowLoading();
		Invoke("GoTitleScene", 2.0f);
	}
	
	private void GoTitleScene()
	{
		Ekho.CleanUp();
		Hermes.ClearCache();
		DropLootHelper.ClearCache();	
		Resources.UnloadUnusedAssets();
		m_initialized = false;
		m_gameWizRef.SwitchScene("Title");
	}

	// Patch 修正C結束以後沒有生成角色006
	private void PatchCheckAddCharacter006()
	{
		SaveTrunk save = SLWiz.GetSave();
		// Re-checked on every InitialScene. The CharacterExist test means the character is added
		// at most once, with experience for level 8.
		if (save.HasCompleteSublineChapterA() == true && save.CharacterExist("006") == false)
		{
			save.AddCharacter("006", (int)GameDef.RequireTotalExpForLevel(8), 2, 1, -1, -1, 0, "0100502", "0100102", string.Empty);
		}
	}	

	// Patch 修正C結束以後沒有生成角色012
	private void PatchCheckAddCharacter012()
	{
		SaveTrunk save = SLWiz.GetSave();
		// Same once-only check as the 006 patch, tied to subline chapter D and granting experience
		// for level 29.
		if (save.HasCompleteSublineChapterD() == true && save.CharacterExist("012") == false)
		{
			save.AddCharacter("012", (int)GameDef.RequireTotalExpForLevel(29), 2, 1, -1, -1, 0, "0100406", "0100206", string.Empty);
		}
	}	
	#endregion
}
