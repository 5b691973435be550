/*
 * Runs the score scroll as a timed chain of animations. It slides in, opens 0.5 s later with a
 * sound, and reveals the body 0.55 s after that. On the body's close callback it collapses, slides
 * out after 0.6 s and reports completion 0.3 s later. The first Show overload stores only the
 * units and total experience, while the second also stores time, count, score, record and rank.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIArenaScoreBoard : MonoBehaviour 
{
    public delegate void OnUIScoreBoardCloseDelegate();
    private OnUIScoreBoardCloseDelegate m_onUICloseDelegate = null;

    public UIArenaScoreBoardBody m_scoreBoardBody;

    private int m_totalExpGain = 0;
    /// <summary>
    /// The list is held by reference and passed on to the body unchanged.
    /// </summary>
    private List<Unit> m_unitListRef;

    private int m_time;
    private int m_manualUnitCount;
    private int m_score;
    private int m_recordScore;
    private int m_rank;

    public void Show(OnUIScoreBoardCloseDelegate onUIScoreBoardCloseDelegate, List<Unit> unitList, int totalExpGain)
    {
        m_onUICloseDelegate = onUIScoreBoardCloseDelegate;
        m_unitListRef = unitList;
        m_totalExpGain = totalExpGain;

        animation.Play("SlidInScroll");
        Invoke("OpenScroll", 0.5f);
    }

    public void Show(OnUIScoreBoardCloseDelegate onUIScoreBoardCloseDelegate, List<Unit> unitList, int totalExpGain, int time, int manualUnitCount, int score, int recordScore, int rank)
    {
        m_onUICloseDelegate = onUIScoreBoardCloseDelegate;
        m_unitListRef = unitList;
        m_totalExpGain = totalExpGain;
        m_time = time;
        m_manualUnitCount = manualUnitCount;
        m_score = score;
        m_recordScore = recordScore;
        m_rank = rank;

        animation.Play("SlidInScroll");
        Invoke("OpenScroll", 0.5f);
    }

    private void OpenScroll()
    {
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_openScrollSE);

        animation.Play("OpenScroll");
        Invoke("ShowBody", 0.55f);
    }

    private void ShowBody()
    {
        m_scoreBoardBody.gameObject.SetActive(true);

        // A zero time selects the short body overload, so an arena result with time 0 shows no
        // arena details. The short Show overload leaves m_time as it was.
        if (m_time != 0)
        {
            m_scoreBoardBody.Show(OnBodyClose, m_unitListRef, m_totalExpGain, m_time, m_manualUnitCount, m_score, m_recordScore, m_rank);
        }
        else
        {
            m_scoreBoardBody.Show(OnBodyClose, m_unitListRef, m_totalExpGain);
        }
    }

    private void OnBodyClose()
    {
        m_scoreBoardBody.gameObject.SetActive(false);

        animation.Play("CloseScroll");
        Invoke("SlideOutScroll", 0.6f);
    }

    private void SlideOutScroll()
    {
        animation.Play("SlidOutScroll");
        Invoke("ScrollCloseDone", 0.3f);
    }

    private void ScrollCloseDone()
    {
        // This runs last, after both closing animations; nothing here hides or destroys the board
        // itself.
        if (m_onUICloseDelegate != null)
        {
            m_onUICloseDelegate();
        }
    }
}
