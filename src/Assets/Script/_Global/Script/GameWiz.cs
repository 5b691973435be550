/*
 * GameWiz is a persistent controller that survives scene loads and runs scene switching. On a
 * normal start it plays a timed fade and logo sequence, then switches to "Title". A switch loads
 * "Empty", loads the target scene additively, and polls every 0.1 s for an object tagged SceneMage
 * to initialise. The scene's mage calls SceneMageReady, which clears the switching flag.
 * HideLoading then runs a timed chain: remove the loading object, fade back in, and call
 * HideLoadingDone on the mage. Ads are scheduled through the persistent game instance after the
 * title switch and after every Nth game-over switch.
 */
using UnityEngine;
using Com.Misatix;

public class GameWiz : MonoBehaviour {
    static public GameWiz instance;

    SceneMage m_currentSceneMage;
    bool m_wakeUpByMage;

    string m_targetSceneName = string.Empty;
    bool m_switchingScene;

    public GameObject m_blackScreen;
    public GameObject m_onbuyScreen;

    Loading m_loading;

    Camera m_wizCam;

    public bool isTitleAD = false;
    public bool isOverAD = false;

    void Awake()
    {
        // Whichever instance runs Awake last becomes the static instance. DontDestroyOnLoad keeps
        // it alive when LoadLevel("Empty") replaces the scene.
        instance = this;
        DontDestroyOnLoad(gameObject);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // An object named WizCam that carries a Camera must exist when Awake runs.
        m_wizCam = GameObject.Find("WizCam").GetComponent<Camera>();

        Input.multiTouchEnabled = false;
    }

    void Start()
    {
        
        // When a scene mage has already called WakeUp, the intro is skipped. Otherwise the
        // timeline is: fade at 0 s, logo at 0.5 s, black at 4.5 s, switch to Title at 5.5 s.
        if (!m_wakeUpByMage)
        {
            m_blackScreen.animation.Play("BlackScreenFadeOut");
			Invoke("PlayLogoAni",0.5f);
            Invoke("BlackOut", 4.5f);
            Invoke("SwitchToTitleScene", 5.5f);
        }
    }
	void BlackOut()
	{
		m_blackScreen.animation.Play ("BlackScreenFadeIn");
	}
	
	void PlayLogoAni()
	{
        GameObject logoCam = GameObject.Find("LogoCam");
        if (logoCam != null)
        {
            logoCam.animation.Play();
        }
    }
    void OnApplicationQuit()
    {

    }

    void OnApplicationPause(bool pause)
    {
        
    }

    void OnApplicationFocus(bool focus)
    {

    }

    void FixedUpdate()
    {

    }

    void SwitchToTitleScene()
    {
        // Makes StartSwitchScene schedule an ad 2.5 s after this load.
        isTitleAD = true;
        SwitchScene("Title");
    }
    
    // Sometimes we have to enters a scene directly without traveling through wither GameWiz
    public void WakeUp(SceneMage sceneMage)
    {

        // Used when a scene starts directly. It fades to black and sets the wake-up flag, so Start
        // skips the intro and SceneMageReady hides the loading screen at once.
        m_blackScreen.animation.Play("BlackScreenFadeIn");
        m_wakeUpByMage = true;
        InitialSceneMage(sceneMage);
    }
    
    public void ShowLoading()
    {
        m_blackScreen.animation.Play("BlackScreenFadeIn");
        // The loading prefab is created only after the 1 s fade. Its continue button is wired to
        // HideLoading.
        Invoke("GetLoadIngObjectAndShow", 1.0f);
    }

    void GetLoadIngObjectAndShow()
    {
        GameObject loadingObject = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.LoadingObjectName)) as GameObject;
        loadingObject.transform.parent = transform;
        m_loading = loadingObject.GetComponent<Loading>();
        m_loading.AdjustWithCamera(m_wizCam);
        m_loading.Show(new Loading.OnContinueButtonDelegate(HideLoading));        
    }

    public bool SwitchScene(string sceneName)
    {
        // Returns false while a switch is in progress. The flag is cleared only when the new mage
        // calls SceneMageReady.
        if (!m_switchingScene)
        {
            m_targetSceneName = sceneName;
            m_switchingScene = true;
            SwitchToTargetScene();
            return true;
        }

        return false;
    }

    void SwitchToTargetScene()
    {
        if (Application.CanStreamedLevelBeLoaded(m_targetSceneName))
        {
            // The old mage cleans up only after the target is known to be loadable.
            if (m_currentSceneMage != null)
            {
                m_currentSceneMage.CleanUpScene();
            }
            
            StartSwitchScene(m_targetSceneName);
        }
        else
        {
            Debug.LogError("Oops! GameGod.SwitchScene() failed! " + m_targetSceneName + " cannot be loaded.");
        }
        
    }
    void StartSwitchScene(string sceneName)
    {
        // Polling starts before the loads because LoadLevel and LoadLevelAdditive finish on a
        // later frame. The new mage is found once it appears.
        InvokeRepeating("SeachForNewSceneMage", 0.1f, 0.1f);

        Application.LoadLevel("Empty");
        Application.LoadLevelAdditive(sceneName);
        if (isTitleAD == true)
        {
            Invoke("showad", 2.5f);
            isTitleAD = false;
        }
        if (isOverAD == true)
        {
            // AD is the ad interval, and 0 turns counting off. With AD 3, the third game-over
            // switch schedules an ad and resets the count to 0.
            if (PersistentManager<AriesGame>.Instance.AD != 0)
            {
                PersistentManager<AriesGame>.Instance.playTimes++;
                if (PersistentManager<AriesGame>.Instance.playTimes == PersistentManager<AriesGame>.Instance.AD)
                {
                    Invoke("showad", 2.5f);
                    PersistentManager<AriesGame>.Instance.playTimes = 0;
                }
            }
            isOverAD = false;
        }
    }
    void showad()
    {
        PersistentManager<AriesGame>.Instance.showAD();
    }


    void SeachForNewSceneMage()
    {
        GameObject sceneMageObject = GameObject.FindGameObjectWithTag("SceneMage");
        if (sceneMageObject != null)
        {
            SceneMage sceneMage = sceneMageObject.GetComponent<SceneMage>();
            // The comparison skips the previous mage if it is still found during the switch.
            if (sceneMage != null && sceneMage != m_currentSceneMage)
            {
                InitialSceneMage(sceneMage);
                CancelInvoke("SeachForNewSceneMage");
            }
        }
    }

    void InitialSceneMage(SceneMage sceneMage)
    {
        m_currentSceneMage = sceneMage;
        m_currentSceneMage.InitialScene(this);
    }
    
    /// <summary>
    /// Called by the scene mage once it is set up. It removes the logo camera, marks the loading
    /// screen ready and allows the next switch.
    /// </summary>
    public void SceneMageReady()
    {
        GameObject logoCam = GameObject.Find("LogoCam");
        if (logoCam != null)
        {
            Destroy(logoCam);
        }
        if (m_loading != null)
        {
            m_loading.DisplayLoadReady();
        }
        m_switchingScene = false;

        if (m_wakeUpByMage) {
            HideLoading();
        }
    }

    // Called by load screen' loadData button
    public void HideLoading()
    {
        // Timeline from this call: hide now, destroy the loading object at 1 s, fade out at 2 s,
        // notify the mage at 2.5 s.
        if (m_loading != null)
        {
            m_loading.Hide();
        }

        Invoke("KillLoading", 1.0f);
        Invoke("BlackScreenFadeOut", 2.0f);
        Invoke("HIdeLoadingDone", 2.5f);
    }

    void KillLoading()
    {
        if (m_loading != null)
        {
            Destroy(m_loading.gameObject);
        }
    }
    
    void BlackScreenFadeOut()
    {
        m_blackScreen.animation.Play("BlackScreenFadeOut");
    }

    void HIdeLoadingDone()
    {
        // Relies on a mage having been set through InitialSceneMage before this timer fires.
        m_currentSceneMage.HideLoadingDone();
        if (m_wakeUpByMage)
        {
            m_wakeUpByMage = false;
        }
    }
    public void showOnbuyScreen()
    {
        m_onbuyScreen.SetActive(true);
    }
    public void hideOnbuyScreen()
    {
        m_onbuyScreen.SetActive(false);
    }
}
