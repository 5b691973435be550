/*
 * Holds loot tuning numbers as public component fields, so each can be set per object in the
 * editor.
 */
using UnityEngine;

public class DropRateDef : MonoBehaviour {
	
	public float GeneralCoinDropRate = 1.0f;
	/// <summary>
	/// Thirty entries each, paired by index; every minimum here is at most its paired maximum.
	/// </summary>
	public int[] GeneralCoinDropMinValue = new int[] { 1, 1, 2, 2, 3, 4, 6, 7, 7, 7, 8, 8, 8, 9, 10, 10, 11, 11, 11, 11, 12, 12, 12, 13, 13, 13, 14, 14, 15, 15 };
	public int[] GeneralCoinDropMaxValue = new int[] { 3, 4, 4, 6, 7, 9, 10, 11, 13, 15, 17, 20, 23, 24, 25, 27, 27, 29, 30, 33, 34, 36, 38, 40, 42, 44, 46, 48, 49, 50 };
	
	public float GeneralEqDropRate = 0.2f;
	
	public float GeneralUniqueEquipmentDropRate = 0.02f;
	public float BossUniqueEquipmentDropRate = 0.08f;
	
}
