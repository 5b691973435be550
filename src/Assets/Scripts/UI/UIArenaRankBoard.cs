/*
 * Fills the arena result board with the rank, time, bonus rate, score and best score. Each line is
 * built from a localized General-category label followed by its value. The best score shows the
 * current score and turns on the new-record marker only when the score strictly beats recordScore.
 * A tie keeps the old record and hides the marker.
 */
using UnityEngine;

public class UIArenaRankBoard : MonoBehaviour 
{
    public UIRank m_rank;
    public UILabel m_timeLabel;
    public UILabel m_manualUnitCountLabel;
    public UILabel m_scoreLabel;
    public UILabel m_bestScoreLabel;

    public GameObject m_newRecordObject;

    public void Setup(int rank, int time, int manualUnitCount, int score, int recordScore)
    {
        m_rank.SetRank(rank);

        // time is in seconds, so 125 gives min 2 and sec 5, displayed as 2:05.
        int min = time / 60;
        int sec = time % 60;
        m_timeLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "ScoreBoard_RecordTime") + " = " + min + ":" + sec.ToString("00");
        // Each counted unit adds 10 percent, so a count of 3 shows 30%.
        m_manualUnitCountLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "ScoreBoard_BonusRate") + " = " + (manualUnitCount * 10) + "%";
        m_scoreLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "ScoreBoard_Score") + ": " + score;

        if (score > recordScore)
        {
            m_bestScoreLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "ScoreBoard_BestScore") + ": " + score;
            m_newRecordObject.SetActive(true);
        }
        else
        {
            m_bestScoreLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "ScoreBoard_BestScore") + ": " + recordScore;
            m_newRecordObject.SetActive(false);
        }
    }
}
