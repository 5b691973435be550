/*
 * Grants numbered achievements from progress held in the save object returned by SLWiz.GetSave.
 * Each check runs only while that index's flag in m_earnedAchievement is false. When its condition
 * holds, it sets the flag, persists the flags with SaveEarnedAchievement and shows a notice, so a
 * later call cannot grant the same index twice. The methods are grouped by index range and can be
 * called separately. The summary checks for 32 to 34 read flags set by the other groups, so they
 * only see new grants if called after those groups.
 */
using UnityEngine;

public static class AchievementChecker
{
	/// <summary>
	/// Story chapter milestones: index k from 0 to 6 is granted once m_chapterProgress exceeds k+1,
	/// so progress 4 grants 0, 1 and 2 in one call. Indexes 7 to 10 need m_subLineProgress entries
	/// 0 to 3 to be above 5.
	/// </summary>
	public static void CheckAchievement_000To010()
	{
		SaveTrunk save = SLWiz.GetSave();
		
		if( !save.m_earnedAchievement[0] && save.m_chapterProgress > 1 )
		{
			save.m_earnedAchievement[0] = true;
			// The flags are saved after each single grant, so several grants in one call mean
			// several saves and several notices.
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(0);
		}
		
		if( !save.m_earnedAchievement[1] && save.m_chapterProgress > 2 )
		{
			save.m_earnedAchievement[1] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(1);
		}
		
		if( !save.m_earnedAchievement[2] && save.m_chapterProgress > 3 )
		{
			save.m_earnedAchievement[2] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(2);
		}
		
		if( !save.m_earnedAchievement[3] && save.m_chapterProgress > 4 )
		{
			save.m_earnedAchievement[3] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(3);
		}
		
		if( !save.m_earnedAchievement[4] && save.m_chapterProgress > 5 )
		{
			save.m_earnedAchievement[4] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(4);
		}
		
		if( !save.m_earnedAchievement[5] && save.m_chapterProgress > 6 )
		{
			save.m_earnedAchievement[5] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(5);
		}
		
		if( !save.m_earnedAchievement[6] && save.m_chapterProgress > 7 )
		{
			save.m_earnedAchievement[6] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(6);
		}
		
		if( !save.m_earnedAchievement[7] && save.m_subLineProgress[0] > 5 )
		{
			save.m_earnedAchievement[7] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(7);
		}
		
		if( !save.m_earnedAchievement[8] && save.m_subLineProgress[1] > 5 )
		{
			save.m_earnedAchievement[8] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(8);
		}
		
		if( !save.m_earnedAchievement[9] && save.m_subLineProgress[2] > 5 )
		{
			save.m_earnedAchievement[9] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(9);
		}
		
		if( !save.m_earnedAchievement[10] && save.m_subLineProgress[3] > 5 )
		{
			save.m_earnedAchievement[10] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(10);
		}	
	}
	
	//---------------------------------------------------
	
	public static void CheckAchievement_011To021()
	{
		SaveTrunk save = SLWiz.GetSave();
		
		if( !save.m_earnedAchievement[11] && save.m_advanceChapterProgress > 1 )
		{
			save.m_earnedAchievement[11] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(11);
		}
		
		if( !save.m_earnedAchievement[12] && save.m_advanceChapterProgress > 2 )
		{
			save.m_earnedAchievement[12] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(12);
		}
		
		if( !save.m_earnedAchievement[13] && save.m_advanceChapterProgress > 3 )
		{
			save.m_earnedAchievement[13] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(13);
		}
		
		if( !save.m_earnedAchievement[14] && save.m_advanceChapterProgress > 4 )
		{
			save.m_earnedAchievement[14] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(14);
		}
		
		if( !save.m_earnedAchievement[15] && save.m_advanceChapterProgress > 5 )
		{
			save.m_earnedAchievement[15] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(15);
		}
		
		if( !save.m_earnedAchievement[16] && save.m_advanceChapterProgress > 6 )
		{
			save.m_earnedAchievement[16] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(16);
		}
		
		if( !save.m_earnedAchievement[17] && save.m_advanceChapterProgress > 7 )
		{
			save.m_earnedAchievement[17] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(17);
		}
		
		if( !save.m_earnedAchievement[18] && save.m_advanceSubLineProgress[0] > 5 )
		{
			save.m_earnedAchievement[18] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(18);
		}
		
		if( !save.m_earnedAchievement[19] && save.m_advanceSubLineProgress[1] > 5 )
		{
			save.m_earnedAchievement[19] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(19);
		}
		
		if( !save.m_earnedAchievement[20] && save.m_advanceSubLineProgress[2] > 5 )
		{
			save.m_earnedAchievement[20] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(20);
		}
		
		if( !save.m_earnedAchievement[21] && save.m_advanceSubLineProgress[3] > 5 )
		{
			save.m_earnedAchievement[21] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(21);
		}	
	}
	
	//---------------------------------------------------
	
	public static void CheckAchievement_022To024()
	{
		// Kill thresholds use >=, so exactly 10 kills already grants 22. Jumping from 9 to 1000
		// kills between calls grants all three in order.
		SaveTrunk save = SLWiz.GetSave();
		
		if( !save.m_earnedAchievement[22] && save.m_killCount >= 10 )
		{
			save.m_earnedAchievement[22] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(22);
		}
		
		if( !save.m_earnedAchievement[23] && save.m_killCount >= 100 )
		{
			save.m_earnedAchievement[23] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(23);
		}
		
		if( !save.m_earnedAchievement[24] && save.m_killCount >= 1000 )
		{
			save.m_earnedAchievement[24] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(24);
		}
	}
	
	public static void CheckAchievement_025To028()
	{
		// Cash thresholds of 100, 500, 1000 and 10000 are inclusive, and LiveTimeGainCash is
		// called again for each check.
		SaveTrunk save = SLWiz.GetSave();
		
		if( !save.m_earnedAchievement[25] && save.LiveTimeGainCash() >= 100 )
		{
			save.m_earnedAchievement[25] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(25);
		}
		
		if( !save.m_earnedAchievement[26] && save.LiveTimeGainCash() >= 500 )
		{
			save.m_earnedAchievement[26] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(26);
		}
		
		if( !save.m_earnedAchievement[27] && save.LiveTimeGainCash() >= 1000 )
		{
			save.m_earnedAchievement[27] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(27);
		}
		
		if( !save.m_earnedAchievement[28] && save.LiveTimeGainCash() >= 10000 )
		{
			save.m_earnedAchievement[28] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(28);
		}
		
	}
	
	public static void CheckAchievement_029To031()
	{
		// Achievements 29, 30 and 31 need every character in m_characterList at level 10, 20 and
		// GameDef.MaxLevel respectively. Each loop stops at the first character below the level.
		// An empty list leaves allCheck true and so grants the achievement.
		SaveTrunk save = SLWiz.GetSave();
		
		if( !save.m_earnedAchievement[29] )
		{
			bool allCheck = true;
			for(int i = 0; i < save.m_characterList.Count; ++i)
			{
				if( save.m_characterList[i].Level() < 10 )
				{
					allCheck = false;
					break;
				}
			}
			
			if( allCheck )
			{
				save.m_earnedAchievement[29] = true;
				save.SaveEarnedAchievement();
				Notify.ShowAchievement(29);
			}
		}

		if( !save.m_earnedAchievement[30] )
		{
			bool allCheck = true;
			for(int i = 0; i < save.m_characterList.Count; ++i)
			{
				if( save.m_characterList[i].Level() < 20 )
				{
					allCheck = false;
					break;
				}
			}
			
			if( allCheck )
			{
				save.m_earnedAchievement[30] = true;
				save.SaveEarnedAchievement();
				Notify.ShowAchievement(30);
			}
		}

		if( !save.m_earnedAchievement[31] )
		{
			bool allCheck = true;
			for(int i = 0; i < save.m_characterList.Count; ++i)
			{
				if( save.m_characterList[i].Level() < GameDef.MaxLevel )
				{
					allCheck = false;
					break;
				}
			}
			
			if( allCheck )
			{
				save.m_earnedAchievement[31] = true;
				save.SaveEarnedAchievement();
				Notify.ShowAchievement(31);
			}
		}

	}
	
	
	public static void CheckAchievement_032To034()
	{
		// Meta achievements: 32 needs all of 0 to 10, 33 needs all of 11 to 21, and 34 needs both
		// 32 and 33. Because 32 and 33 are checked first in the same call, a single call can grant
		// 32, 33 and 34 together.
		SaveTrunk save = SLWiz.GetSave();
		
		if( !save.m_earnedAchievement[32] )
		{
			//check
			bool allCheck = true;
			for(int i = 0; i < 11; ++i)
			{
				if( !save.m_earnedAchievement[i] )
				{
					allCheck = false;
				}
			}
			
			if( allCheck )
			{
				save.m_earnedAchievement[32] = true;
				save.SaveEarnedAchievement();
				Notify.ShowAchievement(32);
			}
		}
		
		if( !save.m_earnedAchievement[33] )
		{
			//check
			bool allCheck = true;
			for(int i = 11; i < 22; ++i)
			{
				if( !save.m_earnedAchievement[i] )
				{
					allCheck = false;
				}
			}
			
			if( allCheck )
			{
				save.m_earnedAchievement[33] = true;
				save.SaveEarnedAchievement();
				Notify.ShowAchievement(33);
			}
		}
		
		if( !save.m_earnedAchievement[34] )
		{
			//check
			bool allCheck = true;
			for(int i = 32; i < 34; ++i)
			{
				if( !save.m_earnedAchievement[i] )
				{
					allCheck = false;
				}
			}
			
			if( allCheck )
			{
				save.m_earnedAchievement[34] = true;
				save.SaveEarnedAchievement();
				Notify.ShowAchievement(34);
			}
		}
	}
	
	public static void CheckAchievement_035()
	{
		SaveTrunk save = SLWiz.GetSave();
		
		// Needs the formation level at or above GameDef.FormationLevelMax and every entry of
		// m_formationTypeEnable true. The loop stops at the first disabled type.
		if( !save.m_earnedAchievement[35] && save.m_formationLevel>=GameDef.FormationLevelMax )
		{
			bool check = true;
			for(int i=0;i<save.m_formationTypeEnable.Length;++i)
			{
				if( !save.m_formationTypeEnable[i] )
				{
					check = false;
					break;
				}
			}
			
			if( check )
			{
				save.m_earnedAchievement[35] = true;
				save.SaveEarnedAchievement();
				Notify.ShowAchievement(35);		
			}
		}
	}
	
	public static void CheckAchievement_036()
	{
		SaveTrunk save = SLWiz.GetSave();
		
		// Uses equality, so both item levels must sit exactly at their maximum values.
		if( !save.m_earnedAchievement[36] && save.m_combatItemCarryLevel == GameDef.CombatItemCarryLvMax && save.m_combatItemLevel == GameDef.CombatItemRestoreLvMax)
		{
			save.m_earnedAchievement[36] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(36);		
		}
	}
	
	public static void CheckAchievement_037To038()
	{
		SaveTrunk save = SLWiz.GetSave();
		
		// Combat item use thresholds of 100 and 1000 are both inclusive.
		if( !save.m_earnedAchievement[37] && save.LiveTimeUsedCombatItemCount() >= 100 )
		{
			save.m_earnedAchievement[37] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(37);
		}

		if( !save.m_earnedAchievement[38] && save.LiveTimeUsedCombatItemCount() >= 1000 )
		{
			save.m_earnedAchievement[38] = true;
			save.SaveEarnedAchievement();
			Notify.ShowAchievement(38);
		}
		
	}
}
