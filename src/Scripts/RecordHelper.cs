/// <summary>
/// Scores dishes from a record's clear time and manual unit count, maps scores to ranks 0–3, and
/// totals the scores of the stored records. Score is 1000 × standardTime ÷ time × (1 + 0.1 × manual
/// units), so beating the standard time or using more manual units raises it. A time of zero means
/// no dish or a failure and scores 0.
/// </summary>
public static class RecordHelper
{
	/// <summary>
	/// 料理の採点を行うスクリプト
	/// </summary>
	public static int GeneralStandardClearTime = 1000; // 基準となる時間
	public static float BonusRatePerManual = 0.1f; // 手動のボーナス增加率
	
	public static int CalculateScore (SaveRecord saveRecord, int standardTime)
	{
		if ((saveRecord == null) || (saveRecord.m_recordTime == 0)) // 料理が存在しない又は失敗	
			return 0;

		// Example: standard 60, time 50 and 2 manual units give 1000 × 60 / 50 = 1200, times 1.2 =
		// 1440. The cast to int truncates any fraction.
		return (int)(((float)GeneralStandardClearTime * (float)standardTime / (float)saveRecord.m_recordTime) * (1.0f + BonusRatePerManual * saveRecord.m_recordManualUnitCount));
	}
	
	/// <summary>
	/// Same formula taken from raw values instead of a SaveRecord.
	/// </summary>
	public static int CalculateScore (int time, int manualUnitCount, int standardTime)
	{
		if (time == 0) // 料理が存在しない又は失敗	
			return 0;
		
		return (int)(((float)GeneralStandardClearTime * (float)standardTime / (float)time) * (1.0f + BonusRatePerManual * manualUnitCount));
	}
	
	/// <summary>
	/// Finishing exactly on the standard time with no manual units scores 1000, which is rank 2.
	/// The same run is rank 3 from 1200.
	/// </summary>
	public static int CalculateRank (int score)
	{
		if (score == 0) //  料理が存在しない又は失敗
			return 0;
		else if (score < 1000)
			return 1;
		else if (score < 1200)
			return 2;
		else
			return 3;
	}

    /// <summary>
    /// 全ての料理の獲得得点の総和を出すメソッド
    /// </summary>
    public static int CalculateScoreSum(SaveTrunk st, ChapterCollection chapterCollection)
    {
        int score = 0;
        // Covers main-line chapters 1–7 and sub-line chapters 0–3, each with record slots 0–4.
        // Section data is looked up at slot + 1, that is, sections 1–5.
        for (int c = 1; c <= 7; c++)
        {
            for (int s = 0; s <= 4; s++)
            {
                SaveRecord saveRecord = st.GetRecord(ChapterCollection.LineType.Main, c, s);
                // Only records with a positive time are scored. GetRecord is expected to return a
                // record for every slot here.
                if (saveRecord.m_recordTime > 0)
                {
                    SectionData sectionData = chapterCollection.GetSectionData(ChapterCollection.LineType.Main, c, s + 1);
					score += CalculateScore(saveRecord, sectionData.AdvanceStandardClearTime());
                }
            }
        }
        for (int c = 0; c <= 3; c++)
        {
            for (int s = 0; s <= 4; s++)
            {
                SaveRecord saveRecord = st.GetRecord(ChapterCollection.LineType.Sub, c, s);
                if (saveRecord.m_recordTime > 0)
                {
                    SectionData sectionData = chapterCollection.GetSectionData(ChapterCollection.LineType.Sub, c, s + 1);
					score += CalculateScore(saveRecord, sectionData.AdvanceStandardClearTime());
                }
            }
        }
        return score;
    }
}
