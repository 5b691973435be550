/*
 * Trinket variant of AdditionData that adds damage, defense, recovery, life steal and mana steal
 * bonuses.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[XmlType("TD")]
[Serializable()]
public class TrinketAdditionData : AdditionData {
    [XmlElement("AU")]
    public float m_dpsUp;
    [XmlElement("SU")]
    public int m_defUp;
    [XmlElement("MRU")]
    public int m_manaRecoverUpRate;
    [XmlElement("SRU")]
    public int m_stamRecoverUpRate;
    [XmlElement("LS")]
    public int m_lifeStealRate;
    [XmlElement("MS")]
    public int m_manaStealRate;

    /// <summary>
    /// XmlSerializer needs this parameterless constructor; it leaves ID, quality and type for the
    /// XML to fill.
    /// </summary>
    public TrinketAdditionData()
    {

    }
    public TrinketAdditionData(string ID, Equipment.EquipmentQuality quality)
    {
        this.m_ID = ID;
        this.m_quality = quality;
        // The two-argument constructor always marks the addition as Trinket.
        this.m_eqType = Equipment.EquipmentType.Trinket;
    }
}
