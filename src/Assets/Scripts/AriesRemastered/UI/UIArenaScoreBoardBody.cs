/*
 * Runs the arena results scroll as a timed chain. Show stores the close delegate, units and total
 * exp, fills one character slot per unit, hides the spare slots and plays "HideScrollCover". After
 * 0.5 s, TweenSeparateExp counts the total label down to zero while each character below max level
 * counts up its share. When that tween completes, every filled slot drains its share into its exp
 * bar, and 1 s later the exp is committed and input is enabled. m_enableOperation gates the
 * continue button, so presses before the chain finishes are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIArenaScoreBoardBody : MonoBehaviour 
{	
	//--------------------------
	// Private members
	//--------------------------
	private UIArenaScoreBoard.OnUIScoreBoardCloseDelegate	m_onUICloseDelegate;
	/// <summary>
	/// Re-read from SLWiz in each Show. It supplies the SaveCharacter for each unit and the
	/// instance-mode flag checked by the continue button.
	/// </summary>
	private SaveTrunk										m_playerSaveTrunk;
	
    //--------------------------
    // Public members
    //--------------------------
	public UIArenaScoreBoardCharacter[]	m_arenaScoreBoardCharacters;
	public UILabel						m_totalExpText;
    public UILabel                      m_ExpbuffText;
	public UIArenaRankBoard				m_arenaRankBoard;
	
	public GameObject					m_expBoard;
	public GameObject					m_rankBoard;
	
	/// <summary>
	/// Starts false and becomes true only in TweenConsumeGainExpDone or ShowRankBoardDone.
	/// </summary>
	private bool						m_enableOperation;
	private	List<Unit>					m_unitListRef;
	
	private int							m_totalExpGain;
	
	/// <summary>
	/// Set once the rank board has been shown, so the next continue press closes the board instead
	/// of swapping again.
	/// </summary>
	private bool						m_hasShowedRankBoard;
	
	public void Show(UIArenaScoreBoard.OnUIScoreBoardCloseDelegate onUICloseDelegate, List<Unit> unitList, int totalExpGain)
	{		
		m_onUICloseDelegate = onUICloseDelegate;
		
		m_unitListRef = unitList;
		m_totalExpGain = totalExpGain;
		
		m_playerSaveTrunk = SLWiz.GetSave();
		
		// Show exp gain.
		m_totalExpText.text = totalExpGain.ToString();

        // The multiplier label is hidden when neither the video buff nor the "DoubleEXPPackage"
        // pref is set. It reads "x4" when both are set and "x2" when exactly one is.
        if (!PersistentManager<AriesGame>.Instance.vedioExpBuff && PlayerPrefs.GetInt("DoubleEXPPackage", 0) == 0)
        {
            m_ExpbuffText.gameObject.SetActive(false);  
        }
         
        if(PersistentManager<AriesGame>.Instance.vedioExpBuff && PlayerPrefs.GetInt("DoubleEXPPackage", 0) == 1)
        {
            m_ExpbuffText.text = "x4";
        }
        else if (PersistentManager<AriesGame>.Instance.vedioExpBuff || PlayerPrefs.GetInt("DoubleEXPPackage", 0) == 1)
        { 
            m_ExpbuffText.text = "x2";
        }
		
		// Show unit exp data.
		for (int i = 0; i < m_arenaScoreBoardCharacters.Length; i++)
		{
			// Slots past unitList.Count are blanked, and units past the slot count get no slot.
			if (i < unitList.Count)
			{
				m_arenaScoreBoardCharacters[i].Show(m_playerSaveTrunk.GetSaveCharacter(unitList[i].CharacterID()));
			}
			else
			{
				m_arenaScoreBoardCharacters[i].Hide();	
			}
		}
		
		// Tween to close scroll cover.
		animation.Play("HideScrollCover");
		
		// Tween separate exp view.
		Invoke("TweenSeparateExp", 0.5f);

        // Cleared after being read, so a later Show does not display the buff unless it is set
        // again.
        PersistentManager<AriesGame>.Instance.vedioExpBuff = false;
	}
	
	/// <summary>
	/// Same flow as the first overload, plus the rank board setup. This overload neither updates
	/// the multiplier label nor clears the video buff flag.
	/// </summary>
	public void Show(UIArenaScoreBoard.OnUIScoreBoardCloseDelegate onUICloseDelegate, 	List<Unit> unitList, int totalExpGain, 
					int time, int manualUnitCount, int score, int recordScore, int rank)
	{		
		m_onUICloseDelegate = onUICloseDelegate;
		
		m_unitListRef = unitList;
		m_totalExpGain = totalExpGain;
		
		m_playerSaveTrunk = SLWiz.GetSave();
		
		// Show exp gain.
		m_totalExpText.text = totalExpGain.ToString();
		
		// Show unit exp data.
		for (int i = 0; i < m_arenaScoreBoardCharacters.Length; i++)
		{
			if (i < unitList.Count)
			{
				m_arenaScoreBoardCharacters[i].Show(m_playerSaveTrunk.GetSaveCharacter(unitList[i].CharacterID()));
			}
			else
			{
				m_arenaScoreBoardCharacters[i].Hide();	
			}
		}
		
		// Setup arena rank board.
		if (m_arenaRankBoard != null)
		{
			m_arenaRankBoard.Setup(rank, time, manualUnitCount, score, recordScore);
		}
		
		// Tween to close scroll cover.
		animation.Play("HideScrollCover");
		
		// Tween separate exp view.
		Invoke("TweenSeparateExp", 0.5f);
	}
	
	public void Hide()
	{
		animation.Play("ShowScrollCover");
		Invoke ("CallOnBodyCloseDelegate", 0.3f);
	}
	
	private void EnableOperation()
	{
		m_enableOperation = true;
	}
	
	private void DisableOperation()
	{
		m_enableOperation = false;
	}
	
	private void TweenSeparateExp()
	{
		// Counts the total label from m_totalExpGain down to 0 over 1 s. iTween calls the update
		// and complete handlers by name on this GameObject.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", (float)m_totalExpGain, "to", 0.0f, 
			"time", 1f, "onupdate", "OnTweenTotalGainExpToZeroUpdate",
			"onupdatetarget", gameObject, "oncomplete", "OnTweenTotalGainExpToZeroComplete", 
			"oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
		
		// Only units below GameDef.MaxLevel share the exp. For example, 100 exp with 3 eligible
		// units gives CeilToInt(33.3) = 34 each, so rounding up can hand out slightly more than
		// the total.
		int gainExpUnitCount = 0;
		foreach (Unit unit in m_unitListRef)
		{
			if (unit.Level() < GameDef.MaxLevel)
			{
				gainExpUnitCount++;
			}
		}
		int separateExp = Mathf.CeilToInt((float)m_totalExpGain / (float)gainExpUnitCount);
		
		for (int i = 0; i < m_unitListRef.Count; i++)
		{
			// Guards against more units than slots and skips max-level units, whose slots get no
			// new share.
			if (i < m_arenaScoreBoardCharacters.Length && m_unitListRef[i].Level() < GameDef.MaxLevel)
			{
				m_arenaScoreBoardCharacters[i].TweenAddGainExp(separateExp, 1f);
			}
		}
	}
	
	//--------------------------
	// UI Messages
	//--------------------------
	private void OnContinueButton()
	{
		if (m_enableOperation)
		{
			// In instance mode, the first press swaps the exp board for the rank board. Input is
			// re-enabled only after 0.5 s, through ShowRankBoardDone.
			if (m_playerSaveTrunk.m_hasSwitchToInstanceMode && !m_hasShowedRankBoard)
			{
				DisableOperation();
				
				m_expBoard.SetActive(false);
				m_rankBoard.SetActive(true);

				Invoke ("ShowRankBoardDone", 0.5f);
			}
			else
			{
				DisableOperation();
				
				Hide();
			}
		}
	}
	
	private void CallOnBodyCloseDelegate()
	{
		if (m_onUICloseDelegate != null)
		{
			m_onUICloseDelegate();
		}
	}
	
	private void OnTweenTotalGainExpToZeroUpdate(float value)
	{
		// The tick sound plays only when the whole-number value shown actually changes.
		if (m_totalExpText.text != ((int)value).ToString())
		{
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_numTickSE);
		}
		
		m_totalExpText.text = ((int)value).ToString();
	}
	
	private void OnTweenTotalGainExpToZeroComplete()
	{
		for (int i = 0; i < m_unitListRef.Count; i++)
		{
			if (i < m_arenaScoreBoardCharacters.Length)
			{
				m_arenaScoreBoardCharacters[i].TweenConsumeGainExp(1f);
			}
		}
		
		// The 1 s delay matches the 1 s consume tween started on each character just above.
		Invoke ("TweenConsumeGainExpDone", 1f);
	}
	
	private void TweenConsumeGainExpDone()
	{
		for (int i = 0; i < m_unitListRef.Count; i++)
		{
			if (i < m_arenaScoreBoardCharacters.Length)
			{
				// Gain exp.
				m_arenaScoreBoardCharacters[i].GainExp();
			}
		}
		
		// Achievements are checked after the exp has been written to the saves.
		AchievementChecker.CheckAchievement_029To031();
		
		EnableOperation();	
	}
		
	private void ShowRankBoardDone()
	{
		EnableOperation();	
		
		m_hasShowedRankBoard = true;
	}
}
