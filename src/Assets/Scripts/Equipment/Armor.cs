/// <summary>
/// Represents an armor item built from a base data record plus an optional addition record that
/// carries quality. With no addition the item counts as Normal, prices at its base value and uses
/// base-record text; Unique and Souvenir additions replace the base identity for name, description
/// and sprite, while other qualities scale the price and combine both records' names in a
/// language-dependent order.
/// </summary>
public class Armor : Equipment
{
    // Tank,       ex: [Plate]
    // Meat Shield, ex: [Mail]
    // Cloth,       ex: [Robe]
    public enum ArmorType
    {
        Heavy   = 0,
        Medium  = 1,
        Light   = 2
    }

    public ArmorData m_armorData;
    public ArmorAdditionData m_armorAdditionData;

    public Armor(ArmorData armorData, ArmorAdditionData armorAdditionData)
    {
        m_armorData = armorData;
        m_armorAdditionData = armorAdditionData;
        m_eqType = EquipmentType.Armor;
        
    }

    /// <summary>
    /// Used when the item comes from save data; the other constructor leaves m_indexInSave at its
    /// default of -1.
    /// </summary>
    public Armor(ArmorData armorData, ArmorAdditionData armorAdditionData, int indexInSave)
    {
        m_armorData = armorData;
        m_armorAdditionData = armorAdditionData;
        m_eqType = EquipmentType.Armor;
        m_indexInSave = indexInSave; 
    }

    public int LevelLimit()
    {
        // Uses the enum's underlying value as the index into EQUIPMENT_LEVEL_LIMIT; for example
        // Level10 (2) gives a limit of 10.
        return EQUIPMENT_LEVEL_LIMIT[(int)m_armorData.m_eqLevel];
    }
    
    public override int BuyValue()
    {
        // With an addition, the base value is scaled by the quality multiplier and truncated:
        // value 100 at Rare (index 2, multiplier 4.0) buys for 400.
        if (m_armorAdditionData == null)
            return m_armorData.m_value;
        else
            return (int)(m_armorData.m_value * EQUIPMENT_QUALITY_VALUE_MULTI[(int)m_armorAdditionData.m_quality]);
    }

    public override int SellValue()
    {
        // A tenth of the buy value, truncated toward zero: 400 sells for 40, 95 for 9, and
        // anything under 10 for 0.
        return (int)(this.BuyValue() / 10.0f);
    }

    public override string EqID()
    {
        if (m_armorData != null)
            return m_armorData.m_ID;
        else
            return string.Empty;
    }

    public override string AdditionID()
    {
        if (m_armorAdditionData != null)
            return m_armorAdditionData.m_ID;
        else
            return string.Empty;
    }

    public override EquipmentQuality Quality()
    {
        if (m_armorAdditionData == null)
            return EquipmentQuality.Normal;
        else
            return m_armorAdditionData.m_quality;
    }

    public override string TypeString(GameDef.Language lang)
    {
        // Only Heavy and Medium are tested; every other value falls through to the light armor
        // label.
        if (m_armorData.m_armorType == ArmorType.Heavy)
            return Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, lang, "eqType_HearyArmor");
        else if (m_armorData.m_armorType == ArmorType.Medium)
            return Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, lang, "eqType_MediumArmor");
        else
            return Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, lang, "eqType_LightArmor");
    }

    public override string LocalizedName(GameDef.Language lang)
    {
        string retString = string.Empty;

        if (m_armorAdditionData != null)
        {
            // Unique and Souvenir items are named by their addition ID alone, looked up in the
            // Equipment category rather than Addition.
            if (Quality() == EquipmentQuality.Unique || Quality() == EquipmentQuality.Souvenir)
                retString = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Equipment, lang, this.AdditionID() + "_Name");
            else
            {
                // Traditional Chinese puts the addition name directly before the base name with no
                // space; every other language puts it after the base name, separated by a space.
                if (lang == GameDef.Language.cht)
                {
                    retString = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Addition, lang, this.AdditionID() + "_Name") + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Equipment, lang, this.EqID() + "_Name");
                }
                else
                {
                    retString = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Equipment, lang, this.EqID() + "_Name") + " " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Addition, lang, this.AdditionID() + "_Name");
                }
                
            }
        }
        else
        {
            retString = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Equipment, lang, this.EqID() + "_Name");
        }

        return retString;
    }

    public override string LocalizedDesc(GameDef.Language lang)
    {
        // Quality() returns Normal when the addition is null, so items without an addition always
        // take the base description here.
        if (Quality() == EquipmentQuality.Unique || Quality() == EquipmentQuality.Souvenir)
            return Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Equipment, lang, this.AdditionID() + "_Desc");
        else
            return Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Equipment, lang, this.EqID() + "_Desc");
    }

    public override string SpriteName()
    {
        if (Quality() == EquipmentQuality.Unique || Quality() == EquipmentQuality.Souvenir)
            return this.AdditionID();
        else
            return this.EqID();
    }
}
