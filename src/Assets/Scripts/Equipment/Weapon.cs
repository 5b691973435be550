/*
 * Wraps a weapon's base data and optional addition data as an Equipment item, and derives price,
 * identity, quality, type label, localized text and sprite key from them. Missing addition data
 * makes the weapon Normal quality, priced at its base value. Unique and Souvenir additions take
 * over the name, description and sprite by substituting their own ID for the base ID. The type
 * label depends on the base data's weapon kind.
 */
using UnityEngine;

public class Weapon : Equipment
{
	public WeaponData m_weaponData;
	public WeaponAdditionData m_weaponAdditionData;

	public Weapon (WeaponData weaponData, WeaponAdditionData weaponAdditionData)
	{
		m_weaponData = weaponData;
		m_weaponAdditionData = weaponAdditionData;
		
		m_eqType = Equipment.EquipmentType.Weapon;
	}
	
	public Weapon (WeaponData weaponData, WeaponAdditionData weaponAdditionData, int indexInSave)
	{
		m_weaponData = weaponData;
		m_weaponAdditionData = weaponAdditionData;
		
		m_eqType = Equipment.EquipmentType.Weapon;
		
		// Stores the item's slot in saved data in addition to what the shorter constructor sets.
		m_indexInSave = indexInSave;
	}

	public int LevelLimit ()
	{
		// Indexes the shared level-limit table by the base data's level; a null m_weaponData fails
		// here.
		return EQUIPMENT_LEVEL_LIMIT[(int)m_weaponData.m_eqLevel];
	}
	
	public override int BuyValue()
	{
		//a weapon withouth addition
		if (m_weaponAdditionData == null) {
			return m_weaponData.m_value;
		}
		
		//a weapon with addition
		return (int)(m_weaponData.m_value * EQUIPMENT_QUALITY_VALUE_MULTI[(int)m_weaponAdditionData.m_quality]);
	}
	
	public override int SellValue ()
	{
		// One tenth of the buy price, truncated toward zero; for example, 99 becomes 9.
		return (int)(BuyValue () / 10.00f);
	}
	
	public override string EqID ()
	{
		if (m_weaponData != null) {
			return m_weaponData.m_ID;
		}
		
		return string.Empty;
	}
	
	public override string AdditionID ()
	{
		if (m_weaponAdditionData != null) {
			return m_weaponAdditionData.m_ID;
		}
		
		return string.Empty;
	}
	
	public override EquipmentQuality Quality ()
	{
		if (m_weaponAdditionData == null) {
			return Equipment.EquipmentQuality.Normal;
		}
		
		return m_weaponAdditionData.m_quality;
	}
	
	public override string TypeString (GameDef.Language lang)
	{
		// Bracer and Glove have their own labels, and any other weapon type, Orb included, falls
		// through to the orb label.
		if (m_weaponData.m_weaponType == Weapon.WeaponType.Bracer) {
			return Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.General, lang, "eqType_Bracer");
		} else if (m_weaponData.m_weaponType == Weapon.WeaponType.Glove) {
			return Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.General, lang, "eqType_Glove");
		} 
		
		return Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.General, lang, "eqType_Orb");
	}
	
	//Localization
	public override string LocalizedName (GameDef.Language lang)
	{
		string returnStr = string.Empty;
		
		if (m_weaponAdditionData != null) {
			// These two qualities use the addition's name alone, without the base weapon's name.
			if (Quality() == Equipment.EquipmentQuality.Unique || Quality() == Equipment.EquipmentQuality.Souvenir) { //name only (Unique and Nostalgic Item)
				returnStr = Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Equipment, lang, AdditionID () + "_Name");
			} else {
				// The word order differs by language: English gives the addition name then the
				// base name, unspaced, while other languages give the base name, a space, then the
				// addition name.
				if (lang == GameDef.Language.en) { //Eng		
					returnStr = Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Addition, lang, AdditionID () + "_Name") + Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Equipment, lang, EqID () + "_Name");
				} else { //Kor,Chn					
					returnStr = Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Equipment, lang, EqID () + "_Name") + " " + Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Addition, lang, AdditionID () + "_Name");
				}
			}
		} else {
			returnStr = Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Equipment, lang, EqID () + "_Name");
		}
		
		return returnStr;
	}
	
	public override string LocalizedDesc (GameDef.Language lang)
	{
		// Quality() treats a missing addition as Normal, which sends plain weapons to the base
		// description key.
		if (Quality() == Equipment.EquipmentQuality.Unique || Quality() == Equipment.EquipmentQuality.Souvenir) { //addition only (Unique, Souvenir Item)
			return Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Equipment, lang, AdditionID () + "_Desc");
		}

		return Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Equipment, lang, EqID () + "_Desc");
	}

	public override string SpriteName ()
	{
		// Unique and Souvenir items are drawn with the addition's art key; every other weapon uses
		// the base item's sprite.
		if (Quality () == Equipment.EquipmentQuality.Unique || Quality () == Equipment.EquipmentQuality.Souvenir)
			return AdditionID ();
		
		return EqID ();
	}
	
	public enum WeaponType
	{
		Glove, //장갑
		Bracer, //팔목가드
		Orb, //구슬
	}
}
