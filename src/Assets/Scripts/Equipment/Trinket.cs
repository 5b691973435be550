/*
 * Wraps a trinket's base data and optional addition data as an Equipment item, and derives its
 * price, identity, quality, display strings and sprite key from those two records. A null addition
 * means a plain trinket: quality reads as Normal, the price is the base value, and the name comes
 * from the base ID alone. Unique and Souvenir qualities switch the name, description and sprite
 * over to the addition's ID.
 */
using UnityEngine;

public class Trinket : Equipment
{
	public TrinketData m_trinketData;
	public TrinketAdditionData m_trinketAdditionData;

	public Trinket (TrinketData trinketData, TrinketAdditionData trinketAdditionData)
	{
		m_trinketData = trinketData;
		m_trinketAdditionData = trinketAdditionData;
		
		m_eqType = Equipment.EquipmentType.Trinket;
	}

	/// <summary>
	/// Like the two-argument constructor, but also records the item's position in saved data.
	/// </summary>
	public Trinket (TrinketData trinketData, TrinketAdditionData trinketAdditionData, int indexInSave)
	{
		m_trinketData = trinketData;
		m_trinketAdditionData = trinketAdditionData;
		
		m_eqType = Equipment.EquipmentType.Trinket;
		
		m_indexInSave = indexInSave;
	}
	
	public int LevelLimit ()
	{
		// The base data's level indexes the shared level-limit table, so m_trinketData must be set
		// before this is called.
		return EQUIPMENT_LEVEL_LIMIT[(int)m_trinketData.m_eqLevel];
	}
	
	public override int BuyValue()
	{
		//a trinket withouth addition
		if (m_trinketAdditionData == null) {
			return m_trinketData.m_value;
		}

		//a trinket with addition
		return (int)(m_trinketData.m_value * EQUIPMENT_QUALITY_VALUE_MULTI[(int)m_trinketAdditionData.m_quality]);
	}
	
	public override int SellValue ()
	{
		// Truncates one tenth of the buy price, so a buy price of 155 sells for 15.
		return (int)(BuyValue() / 10.00f);
	}
	
	public override string EqID ()
	{
		if (m_trinketData != null) {
			return m_trinketData.m_ID;
		}
		
		return string.Empty;
	}

	public override string AdditionID ()
	{
		if (m_trinketAdditionData != null) {
			return m_trinketAdditionData.m_ID;
		}
		
		return string.Empty;
	}
	
	public override EquipmentQuality Quality ()
	{
		if (m_trinketAdditionData == null) {
			return Equipment.EquipmentQuality.Normal;
		} 
		
		return m_trinketAdditionData.m_quality;
	}
	
	public override string TypeString (GameDef.Language lang)
	{
		return Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.General, lang, "eqType_Trinket");
	}
	
	//Localization
	public override string LocalizedName (GameDef.Language lang)
	{
		string returnStr = string.Empty;
		
		if (m_trinketAdditionData != null) {
			// Unique and Souvenir items show only the addition's own name, looked up in the
			// Equipment category rather than Addition.
			if (Quality() == Equipment.EquipmentQuality.Unique || Quality() == Equipment.EquipmentQuality.Souvenir) { //name only (Unique and Nostalgic Item)
				returnStr = Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Equipment, lang, AdditionID () + "_Name");
			} else {
				// English puts the addition name directly before the base name with no space
				// between them; other languages put the base name first, then a space, then the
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
		// With no addition, Quality() returns Normal, so this falls through to the base
		// description.
		if (Quality() == Equipment.EquipmentQuality.Unique || Quality() == Equipment.EquipmentQuality.Souvenir) { //addition only (Unique, Souvenir Item)
			return Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Equipment, lang, AdditionID () + "_Desc");
		}

		return Hermes.GetLocalizedString (Hermes.LocalizedStringCatType.Equipment, lang, EqID () + "_Desc");
	}

	public override string SpriteName ()
	{
		if (Quality () == Equipment.EquipmentQuality.Unique || Quality () == Equipment.EquipmentQuality.Souvenir)
			return AdditionID ();
		
		return EqID ();
	}
}
