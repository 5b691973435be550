/*
 * Makes random loot decisions. It decides whether a coin drops and for how much, using rates from
 * a DropRateDef component that is loaded on first use and kept in a static field until ClearCache.
 * It picks equipment for mob drops and trader stock by mapping a unit level to an equipment level,
 * building an ID string, looking it up through Hermes, and then drawing a weighted addition
 * quality. It also hands out fixed souvenir equipment. Generated equipment IDs are "010", then a
 * two-digit type, then "0" and the equipment level's integer value plus one.
 */
using UnityEngine;
using System;

public class DummyMonobehaviourScript : MonoBehaviour
{	
}

/// <summary>
/// Every member is static. The only state is the cached DropRateDef, so callers need no instance.
/// </summary>
public class DropLootHelper
{	
	// For normal coin
	// 1, 5, 10, 50
	public static int[] CoinValue = {1, 5, 10, 50};
	
	public enum CoinType 
	{
		SmallCopper = 0,
		MidCopper = 1,
		MidSilver = 2,
		MidGold = 3
	};
	
	/// <summary>
	/// Stays null until CacheDropRateDef loads it. ClearCache sets it back to null, so the next
	/// call reloads it from Resources.
	/// </summary>
	private static DropRateDef dropRateDef = null;
	
	public static bool DecideIfDropCoin()
	{
		CacheDropRateDef();
		
		// The float overload of Random.Range includes both ends. With <=, a rate of 1 always
		// drops, and a rate of 0 still drops when the roll is exactly 0.
		if (UnityEngine.Random.Range(0.0f, 1.0f) <= dropRateDef.GeneralCoinDropRate)
		{
			return true;
		}
		return false;
	}
	
	public static int DecideCoinDropValue(int mobLevel)
	{
		// A level outside 0 to GameDef.MaxLevel-1 returns 0 without touching the drop-rate tables.
		// This also keeps the array indexing below in range.
		if (mobLevel >= 0 && mobLevel < GameDef.MaxLevel)
		{
			CacheDropRateDef();
			
			// The int overload of Random.Range excludes the max. For example, min 3 and max 6
			// yields 3, 4 or 5, and the max value itself is never returned.
			return UnityEngine.Random.Range(dropRateDef.GeneralCoinDropMinValue[mobLevel], dropRateDef.GeneralCoinDropMaxValue[mobLevel]);
		}
		
		return 0;
	}
	
	public static bool DecideIfDropEq()
	{
		CacheDropRateDef();
		
		if (UnityEngine.Random.Range(0.0f, 1.0f) <= dropRateDef.GeneralEqDropRate)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Tries the unique path first. If the unique roll succeeds, the method returns from that
	/// branch, with true or false, and never reaches the level-based path. When no addition is
	/// chosen, additionData keeps whatever value the caller passed in.
	/// </summary>
	public static bool DecideDropEq(ref EquipmentData eqData, ref AdditionData additionData, int unitLevel, Equipment.EquipmentQuality limitLowestQuality, bool possibleDropUnique, bool higherUniqueDropRate)
	{
		CacheDropRateDef();
		
		// Unique Eq
		if (possibleDropUnique)
		{
			float uniqueDropRate = dropRateDef.GeneralUniqueEquipmentDropRate;
			if (higherUniqueDropRate)
			{
				// A boss drop replaces the general unique rate rather than adding to it.
				uniqueDropRate = dropRateDef.BossUniqueEquipmentDropRate;
			}
			
			float uniqueDropRandomSeed = UnityEngine.Random.Range(0.0f, 1.0f);
			// The comparison is strict, so a unique rate of 0 never yields a unique item.
			if (uniqueDropRandomSeed < uniqueDropRate)
			{
				// By Designer: Only Level30 can get Unique Equipment
				string eqID = GenerateRandomGeneralEqID(Equipment.EquipmentLevel.Level30);
				eqData = Hermes.GetEquipmentData(eqID);
				
				if (eqData != null)
				{
					if (eqData.m_possibleUniqueAdditionID.Count > 0)
					{
						// Picks uniformly among the equipment's listed unique addition IDs. The
						// exclusive max keeps the index inside the list.
						int randomIndex = UnityEngine.Random.Range(0, eqData.m_possibleUniqueAdditionID.Count);
						additionData = Hermes.GetAdditionData(eqData.m_possibleUniqueAdditionID[randomIndex]);
						
						return true;
					}
					else
					{
						Debug.LogError("Oops! This eq has no unique additions: " + eqID);
						return false;
					}
				}
				else
				{
					Debug.LogError("Oops! eqData not exist: " + eqID);
					return false;
				}				
			}
		}
		
		/*
		 * EquipmentLevel 	Level0		Level5	Level10	Level15	Level20	Level25	Level30	Equation		UnitLevel
		 * Level0			1			0			0			0			0			0			0			1~4
		 * Level1			0.5			0.5			0			0			0			0			0			5~8
		 * Level2			0			0.5			0.5			0			0			0			0			9~13
		 * Level3			0			0			0.5		0.5		0			0			0			14~18
		 * Level4			0			0			0		0.5		0.5		0			0			19~23
		 * Level5			0			0			0		0		0.5		0.5		0			24~28
		 * Level6			0			0			0		0		0		0		1			29+
		 */	
		Equipment.EquipmentLevel equipmentLevel;
		// Each band draws between two neighbouring levels through Util.RandomBool. For example,
		// unitLevel 10 falls in the "< 14" band and gets Level5 or Level10. Below 4 and from 29 up
		// there is no choice.
		if (unitLevel < 4)
		{
			equipmentLevel = Equipment.EquipmentLevel.Level0;
		}
		else if (unitLevel < 9)
		{
			equipmentLevel = Util.RandomBool() ? Equipment.EquipmentLevel.Level0 : Equipment.EquipmentLevel.Level5;
		}
		else if (unitLevel < 14)
		{
			equipmentLevel = Util.RandomBool() ? Equipment.EquipmentLevel.Level5 : Equipment.EquipmentLevel.Level10;
		}
		else if (unitLevel < 19)
		{
			equipmentLevel = Util.RandomBool() ? Equipment.EquipmentLevel.Level10 : Equipment.EquipmentLevel.Level15;
		}
		else if (unitLevel < 24)
		{
			equipmentLevel = Util.RandomBool() ? Equipment.EquipmentLevel.Level15 : Equipment.EquipmentLevel.Level20;
		}
		else if (unitLevel < 29)
		{
			equipmentLevel = Util.RandomBool() ? Equipment.EquipmentLevel.Level20 : Equipment.EquipmentLevel.Level25;
		}
		else
		{
			equipmentLevel = Equipment.EquipmentLevel.Level30;
		}
		
		// Try get random eq
		string randomEqID = GenerateRandomGeneralEqID(equipmentLevel);
		eqData = Hermes.GetEquipmentData(randomEqID);
		if (eqData != null)
		{			
			// Not Normal Quality, try drop additions >_<
			// Only higher or equal to limitLowestQuality
			Equipment.EquipmentQuality additionQuality = GenerateRandomQuality(eqData.m_additionRate, limitLowestQuality);
			// Normal quality means the item gets no addition.
			if (additionQuality != Equipment.EquipmentQuality.Normal)
			{
				AdditionDataCollection additionDataCollection = Hermes.GetAdditionDataCollection();
				// The addition tables are indexed first by the equipment's own level and then by
				// quality. An equipment type other than these three assigns nothing.
				switch (eqData.m_eqType)
				{
				case Equipment.EquipmentType.Armor:
					additionData = additionDataCollection.m_armorAdditionLDataList[(int)eqData.m_eqLevel].m_LQDataList[(int)additionQuality].GrabOne();
					break;
				case Equipment.EquipmentType.Weapon:
					additionData = additionDataCollection.m_weaponAdditionLDataList[(int)eqData.m_eqLevel].m_LQDataList[(int)additionQuality].GrabOne();
					break;
				case Equipment.EquipmentType.Trinket:
					additionData = additionDataCollection.m_trinketAdditionLDataList[(int)eqData.m_eqLevel].m_LQDataList[(int)additionQuality].GrabOne();
					break;
				}
			}
			
			// Returns true once the equipment exists, even if GrabOne produced no addition.
			return true;
		}
		else
		{
			Debug.LogError("[Error] EqData " + randomEqID + " not exist");
			return false;
		}
	}
	
	/// <summary>
	/// Unlike mob drops, this path does not read DropRateDef, and the caller chooses both the level
	/// and the two-character type ID.
	/// </summary>
	public static bool DecideTraderEq(ref EquipmentData eqData, ref AdditionData additionData, Equipment.EquipmentLevel eqLevel, string eqTypeID)
	{
		// Try get random eq
		string randomEqID = GenerateGeneralEqIDByType(eqLevel, eqTypeID);
		eqData = Hermes.GetEquipmentData(randomEqID);
		if (eqData != null)
		{			
			// Quality is capped at Epic unless the save reports the normal mainline as complete,
			// in which case the cap becomes Legendary.
			Equipment.EquipmentQuality limitHighestQuality = Equipment.EquipmentQuality.Epic;
			if (SLWiz.GetSave().HasCompleteNormalMainline())
			{
				limitHighestQuality = Equipment.EquipmentQuality.Legendary;
			}
			
			// Only higher or equal to limitLowestQuality
			Equipment.EquipmentQuality additionQuality = GenerateRandomQuality(eqData.m_additionRate, Equipment.EquipmentQuality.Normal, limitHighestQuality);
			if (additionQuality != Equipment.EquipmentQuality.Normal)
			{
				AdditionDataCollection additionDataCollection = Hermes.GetAdditionDataCollection();
				switch (eqData.m_eqType)
				{
				case Equipment.EquipmentType.Armor:
					additionData = additionDataCollection.m_armorAdditionLDataList[(int)eqData.m_eqLevel].m_LQDataList[(int)additionQuality].GrabOne();
					break;
				case Equipment.EquipmentType.Weapon:
					additionData = additionDataCollection.m_weaponAdditionLDataList[(int)eqData.m_eqLevel].m_LQDataList[(int)additionQuality].GrabOne();
					break;
				case Equipment.EquipmentType.Trinket:
					additionData = additionDataCollection.m_trinketAdditionLDataList[(int)eqData.m_eqLevel].m_LQDataList[(int)additionQuality].GrabOne();
					break;
				}
			
				// Only logs a warning. The equipment is still returned with a null addition.
				if (additionData == null)
				{
					Debug.LogWarning("[Warn] There is no addition data at " + eqData.m_eqLevel + " : " + additionQuality + " : " + eqData.m_eqType);
				}
			}
			
			return true;
		}
		else
		{
			Debug.LogError("[Error] EqData " + randomEqID + " not exist");
			return false;
		}		
	}
	
	/// <summary>
	/// Loads the prefab, casts it to GameObject and takes its DropRateDef component. If the prefab
	/// is missing, Resources.Load returns null and the GetComponent call throws.
	/// </summary>
	private static void CacheDropRateDef()
	{
		if (dropRateDef == null)
		{
			dropRateDef = ((GameObject)Resources.Load(ResourcePath.SystemDefPrefabPath + ResourcePath.DropRateDefObjectName)).GetComponent<DropRateDef>();
		}
	}
	
	/// <summary>
	/// CampSceneMage calls this before switching scenes, so the next scene reloads the definition.
	/// </summary>
	public static void ClearCache()
	{
		dropRateDef = null;
	}
	
	private static string GenerateRandomGeneralEqID(Equipment.EquipmentLevel eqLevel)
	{
		string headChars = "010";
		// Random.Range(1, 10) yields 1 to 9, so the type part is "01" to "09". For example, type 5
		// with an equipment level whose integer value is 2 gives "0100503".
		string typeChars = "0" + UnityEngine.Random.Range(1, 10).ToString();
		string levelChars = "0" + ((int)eqLevel+1).ToString();
		return (headChars + typeChars + levelChars);
	}
	
	private static string GenerateGeneralEqIDByType(Equipment.EquipmentLevel eqLevel, string eqTypeID)
	{
		string headChars = "010";
		string typeChars = eqTypeID;
		string levelChars = "0" + ((int)eqLevel+1).ToString();
		return (headChars + typeChars + levelChars);
	}	
	
	/// <summary>
	/// A deterministic counterpart to the banding in DecideDropEq that always returns the higher
	/// level of each band. For example, unitLevel 5 gives Level5, where DecideDropEq could give
	/// Level0 or Level5.
	/// </summary>
	public static Equipment.EquipmentLevel SuitableEquipmentLevel(int unitLevel)
	{		
		if (unitLevel < 4)
		{
			return Equipment.EquipmentLevel.Level0;
		}
		else if (unitLevel < 9)
		{
			return Equipment.EquipmentLevel.Level5;	
		}
		else if (unitLevel < 14)
		{
			return Equipment.EquipmentLevel.Level10;
		}
		else if (unitLevel < 19)
		{
			return Equipment.EquipmentLevel.Level15;
		}
		else if (unitLevel < 24)
		{
			return Equipment.EquipmentLevel.Level20;
		}
		else if (unitLevel < 29)
		{
			return Equipment.EquipmentLevel.Level25;
		}
		else
		{
			return Equipment.EquipmentLevel.Level30;
		}
	}
	
	public static Armor GetNormalArmor(Equipment.EquipmentLevel eqLevel, Armor.ArmorType armorType)
	{
		string headChars = "010";
		string typeChars = string.Empty;
		// Heavy, Medium and Light map to "01", "02" and "03". Any other value leaves the type part
		// empty and the ID five characters long.
		switch (armorType)
		{
		case Armor.ArmorType.Heavy:
			typeChars = "01";
			break;
		case Armor.ArmorType.Medium:
			typeChars = "02";
			break;
		case Armor.ArmorType.Light:
			typeChars = "03";
			break;
		}
		string levelChars = "0" + ((int)eqLevel+1).ToString();
		
		string eqID = headChars + typeChars + levelChars;
		return new Armor(Hermes.GetArmorData(eqID), null);
	}
	
	public static Weapon GetNormalWeapon(Equipment.EquipmentLevel eqLevel, Weapon.WeaponType weaponType)
	{
		string headChars = "010";
		string typeChars = string.Empty;
		// Glove, Bracer and Orb map to "04", "05" and "06", which continue the numbering after the
		// armour types.
		switch (weaponType)
		{
		case Weapon.WeaponType.Glove:
			typeChars = "04";
			break;
		case Weapon.WeaponType.Bracer:
			typeChars = "05";
			break;
		case Weapon.WeaponType.Orb:
			typeChars = "06";
			break;
		}
		string levelChars = "0" + ((int)eqLevel+1).ToString();

		string eqID = headChars + typeChars + levelChars;
		return new Weapon(Hermes.GetWeaponData(eqID), null);
	}
	
	/// <summary>
	/// additionRate is indexed by quality value. The sum of the rates below limitLowestQuality
	/// becomes the roll's lower bound, and the cumulative walk returns the first index whose
	/// running total exceeds the roll. For example, with rates {0.5, 0.3, 0.15, 0.05} and a lowest
	/// index of 1, the roll falls in [0.5, 1.0], and a roll of 0.7 returns index 1.
	/// </summary>
	private static Equipment.EquipmentQuality GenerateRandomQuality(float[] additionRate, Equipment.EquipmentQuality limitLowestQuality)
	{
		float totalAdditionRate = 0.0f;
		foreach(float p in additionRate)
		{
			totalAdditionRate += p;
		}
		
		float lowestBoundPercentage = 0.0f;
		for (int i=0; i<additionRate.Length; ++i)
		{
			if (i >= (int)limitLowestQuality)
			{
				break;
			}
			lowestBoundPercentage += additionRate[i];
		}
		
		float randomSeed = UnityEngine.Random.Range(lowestBoundPercentage, totalAdditionRate);
		
		float bound = 0.0f;
		for (int i=0; i<additionRate.Length; ++i)
		{
			bound += additionRate[i];
			if (randomSeed < bound)
			{
				return (Equipment.EquipmentQuality)i;
			}
		}
		
		// Reached only when the roll equals the full total, because the inclusive float max means
		// no bucket is strictly greater than it.
		return Equipment.EquipmentQuality.Normal;
	}	
	
	/// <summary>
	/// Same weighted walk, but the total covers only indices up to limitHighestQuality inclusive,
	/// so higher qualities are never reached. With rates {0.5, 0.3, 0.15, 0.05} and a cap of index
	/// 2, the roll falls in [0, 0.95].
	/// </summary>
	private static Equipment.EquipmentQuality GenerateRandomQuality(float[] additionRate, Equipment.EquipmentQuality limitLowestQuality, Equipment.EquipmentQuality limitHighestQuality)
	{
		float totalAdditionRate = 0.0f;
		for (int i=0; i<additionRate.Length; ++i)
		{
			if (i > (int)limitHighestQuality)
			{
				break;
			}
			totalAdditionRate += additionRate[i];
		}
		
		float lowestBoundPercentage = 0.0f;
		for (int i=0; i<additionRate.Length; ++i)
		{
			if (i >= (int)limitLowestQuality)
			{
				break;
			}
			lowestBoundPercentage += additionRate[i];
		}
		
		float randomSeed = UnityEngine.Random.Range(lowestBoundPercentage, totalAdditionRate);
		
		float bound = 0.0f;
		for (int i=0; i<additionRate.Length; ++i)
		{
			bound += additionRate[i];
			if (randomSeed < bound)
			{
				return (Equipment.EquipmentQuality)i;
			}
		}
		
		return Equipment.EquipmentQuality.Normal;
	}
	
	/// <summary>
	/// Chooses one of three categories here, then one of three items inside the category, so each
	/// of the nine souvenirs has a one-in-nine chance.
	/// </summary>
	public static bool GetRandomSouvenir(ref EquipmentData eqData, ref AdditionData additionData)
	{
		// 有3種紀念品，各約33%
		int luck = UnityEngine.Random.Range(0, 3);   // [警告]右邊(max)值不會被採到！
		// Both earlier branches return, so the bare block below acts as the else and handles luck
		// 2.
		if (luck == 0)
		{
			// 0100107
			return GetRandomSouvenirArmor(ref eqData, ref additionData);
		}
		else if (luck == 1)
		{
			// 0100407
			return GetRandomSouvenirWeapon(ref eqData, ref additionData);
		}
		{
			// 0100707
			return GetRandomSouvenirTrinket(ref eqData, ref additionData);
		}
	}
	
	/// <summary>
	/// Same selection as the overload above, but yields the ID strings without any Hermes lookup.
	/// </summary>
	public static bool GetRandomSouvenir(ref string eqID, ref string additionID)
	{
		// 有3種紀念品，各約33%
		int luck = UnityEngine.Random.Range(0, 3);   // [警告]右邊(max)值不會被採到！
		if (luck == 0)
		{
			// 0100107
			return GetRandomSouvenirArmor(ref eqID, ref additionID);
		}
		else if (luck == 1)
		{
			// 0100407
			return GetRandomSouvenirWeapon(ref eqID, ref additionID);
		}
		{
			// 0100707
			return GetRandomSouvenirTrinket(ref eqID, ref additionID);
		}
	}
	
	/// <summary>
	/// Every branch returns true, even if a lookup comes back null. Each addition ID is the
	/// equipment ID followed by "0201".
	/// </summary>
	public static bool GetRandomSouvenirArmor(ref EquipmentData eqData, ref AdditionData additionData)
	{
		// 有3種紀念品，各約33%
		int luck = UnityEngine.Random.Range(0, 3);   // [警告]右邊(max)值不會被採到！
		if (luck == 0)
		{
			eqData = Hermes.GetEquipmentData("0100107");
			additionData = Hermes.GetAdditionData("01001070201");
			return true;
		}
		else if (luck == 1)
		{
			eqData = Hermes.GetEquipmentData("0100207");
			additionData = Hermes.GetAdditionData("01002070201");
			return true;
		}
		else
		{
			eqData = Hermes.GetEquipmentData("0100307");
			additionData = Hermes.GetAdditionData("01003070201");
			return true;
		}
	}
	
	/// <summary>
	/// ID-only twin of the armour picker. It yields the same three ID pairs without lookups.
	/// </summary>
	public static bool GetRandomSouvenirArmor(ref string eqID, ref string additionID)
	{
		// 有3種紀念品，各約33%
		int luck = UnityEngine.Random.Range(0, 3);   // [警告]右邊(max)值不會被採到！
		if (luck == 0)
		{
			eqID = "0100107";
			additionID = "01001070201";
			return true;
		}
		else if (luck == 1)
		{
			eqID = "0100207";
			additionID = "01002070201";
			return true;
		}
		else
		{
			eqID = "0100307";
			additionID = "01003070201";
			return true;
		}
	}
	
	/// <summary>
	/// Covers the weapon souvenirs, with type parts "04" to "06" and the same "0201" suffix rule.
	/// </summary>
	public static bool GetRandomSouvenirWeapon(ref EquipmentData eqData, ref AdditionData additionData)
	{
		// 有3種紀念品，各約33%
		int luck = UnityEngine.Random.Range(0, 3);   // [警告]右邊(max)值不會被採到！
		if (luck == 0)
		{
			eqData = Hermes.GetEquipmentData("0100407");
			additionData = Hermes.GetAdditionData("01004070201");
			return true;
		}
		else if (luck == 1)
		{
			eqData = Hermes.GetEquipmentData("0100507");
			additionData = Hermes.GetAdditionData("01005070201");
			return true;
		}
		else
		{
			eqData = Hermes.GetEquipmentData("0100607");
			additionData = Hermes.GetAdditionData("01006070201");
			return true;
		}
	}
	
	/// <summary>
	/// ID-only twin of the weapon picker above.
	/// </summary>
	public static bool GetRandomSouvenirWeapon(ref string eqID, ref string additionID)
	{
		// 有3種紀念品，各約33%
		int luck = UnityEngine.Random.Range(0, 3);   // [警告]右邊(max)值不會被採到！
		if (luck == 0)
		{
			eqID = "0100407";
			additionID = "01004070201";
			return true;
		}
		else if (luck == 1)
		{
			eqID = "0100507";
			additionID = "01005070201";
			return true;
		}
		else
		{
			eqID = "0100607";
			additionID = "01006070201";
			return true;
		}
	}	
	
	/// <summary>
	/// Covers the trinket souvenirs, with type parts "07" to "09".
	/// </summary>
	public static bool GetRandomSouvenirTrinket(ref EquipmentData eqData, ref AdditionData additionData)
	{
		// 有3種紀念品，各約33%
		int luck = UnityEngine.Random.Range(0, 3);   // [警告]右邊(max)值不會被採到！
		if (luck == 0)
		{
			eqData = Hermes.GetEquipmentData("0100707");
			additionData = Hermes.GetAdditionData("01007070201");
			return true;
		}
		else if (luck == 1)
		{
			eqData = Hermes.GetEquipmentData("0100807");
			additionData = Hermes.GetAdditionData("01008070201");
			return true;
		}
		else
		{
			eqData = Hermes.GetEquipmentData("0100907");
			additionData = Hermes.GetAdditionData("01009070201");
			return true;
		}
	}
	
	/// <summary>
	/// ID-only twin of the trinket picker above.
	/// </summary>
	public static bool GetRandomSouvenirTrinket(ref string eqID, ref string additionID)
	{
		// 有3種紀念品，各約33%
		int luck = UnityEngine.Random.Range(0, 3);   // [警告]右邊(max)值不會被採到！
		if (luck == 0)
		{
			eqID = "0100707";
			additionID = "01007070201";
			return true;
		}
		else if (luck == 1)
		{
			eqID = "0100807";
			additionID = "01008070201";
			return true;
		}
		else
		{
			eqID = "0100907";
			additionID = "01009070201";
			return true;
		}
	}	
}
