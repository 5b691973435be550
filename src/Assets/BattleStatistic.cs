/*
 * Keeps battle counters as static state shared by the whole program: elapsed time and damage per
 * character. Each counter is held twice, once as a running total and once for the current wave.
 * AccumuTime and AccumuDamage always feed both levels together. The Clear methods reset one level
 * at a time, so wave figures can be dropped between waves without losing totals.
 * ReportToDebugConsole reads only the total level and logs damage and damage per second.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BattleStatistic {

	// <playerCharacterName, damageOutput>
	public static Dictionary<string, int> TotalDamageOutputByCharacter = new Dictionary<string, int>();

	// in second
	public static float TotalAccumulateTime = 0f;

	// <playerCharacterName, damageOutput>
	public static Dictionary<string, int> WaveDamageOutputByCharacter = new Dictionary<string, int>();

	// in second
	public static float WaveAccumulateTime = 0f;

	public static void AccumuTime (float time) {
		TotalAccumulateTime += time;
		WaveAccumulateTime += time;
	}

	public static void ClearWaveAccumulateTime () {
		WaveAccumulateTime = 0f;
	}

	public static void ClearTotalAccumulateTime () {
		TotalAccumulateTime = 0f;
	}

	public static float GetTotalAccumulateTime () {
		return TotalAccumulateTime;
	}
	
	/// <summary>
	/// The first damage for a key creates its entry, and later calls add to it. A wave clear
	/// removes wave entries only, so a character can appear in the totals while missing from the
	/// wave dictionary.
	/// </summary>
	public static void AccumuDamage (string characterID, int damage) {
		if (TotalDamageOutputByCharacter.ContainsKey (characterID)) {
			TotalDamageOutputByCharacter[characterID] += damage;
		} else {
			TotalDamageOutputByCharacter.Add (characterID, damage);
		}

		if (WaveDamageOutputByCharacter.ContainsKey (characterID)) {
			WaveDamageOutputByCharacter[characterID] += damage;
		} else {
			WaveDamageOutputByCharacter.Add (characterID, damage);
		}
	}

	public static void ClearWaveDamageOutput () {
		WaveDamageOutputByCharacter.Clear ();
	}

	public static void ClearTotalDamageOutput () {
		TotalDamageOutputByCharacter.Clear ();
	}

	public static void ReportToDebugConsole () {
		// Console output style
		string report = "[ ===== Battle statistic ==== ] \n";
		report += "Total accumu time: " + TotalAccumulateTime + "\n";

		report += "\n";

		report += "=== Total Damage === \n";
		int totalTeamDamage = 0;
		// Dictionary enumeration order is unspecified, so the character lines may come out in any
		// order.
		foreach (KeyValuePair<string, int> eachPair in TotalDamageOutputByCharacter) {
			totalTeamDamage += eachPair.Value;
			report += eachPair.Key + "(" + Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Unit, GameDef.Language.cht, eachPair.Key + "_name") + ") : "
					+ eachPair.Value + " \n";
		}
		report += "Team Total Damge: " + totalTeamDamage + "\n";

		report += "\n";

		report += "=== Total DPS === \n";

		// Each rate is integer damage divided by float seconds, which gives a float: 300 damage
		// over 12 s prints 25. With zero accumulated time the result is Infinity, or NaN when the
		// damage is also zero.
		foreach (KeyValuePair<string, int> eachPair in TotalDamageOutputByCharacter) {
			report += eachPair.Key + "(" + Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Unit, GameDef.Language.cht, eachPair.Key + "_name") + ") : "
					+ (eachPair.Value / TotalAccumulateTime) + " \n";
		}
		report += "Team average Damge: " + (totalTeamDamage / TotalAccumulateTime) + "\n";

		Debug.Log (report);
	}

	public static void Clear () {
		ClearWaveAccumulateTime();
		ClearTotalAccumulateTime();
		ClearWaveDamageOutput();
		ClearTotalDamageOutput();
	}
}
