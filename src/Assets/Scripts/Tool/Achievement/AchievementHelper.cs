/*
 * Looks up per-achievement reward and point values from an AchievementsDef component on a prefab
 * that is loaded from Resources once and then cached in a static field; ids outside 0 to
 * AchievementCount-1 return 0.
 */
using UnityEngine;

public static class AchievementHelper
{
	private static AchievementsDef m_achievementsDefRef;
	public static int AchievementCount = 45;
	
	public static void CacheAchievementsDef()
	{
		// The load runs only on the first lookup, and later calls reuse the cached component.
		if(m_achievementsDefRef == null)
		{
			m_achievementsDefRef = ((GameObject)Resources.Load(ResourcePath.SystemDefPrefabPath + ResourcePath.AchievementsDefObjectName)).GetComponent<AchievementsDef>();
		}
	}
	
	public static int GetReward(int id)
	{
		CacheAchievementsDef();
		if(id >= 0 && id < AchievementCount)
		{
			return m_achievementsDefRef.RewardAmount[id];
		}
		return 0;
	}

	public static int GetPoint(int id)
	{
		CacheAchievementsDef();
		if(id >= 0 && id < AchievementCount)
		{
			return m_achievementsDefRef.AchievementPoint[id];
		}
		return 0;
	}
}
