/*
 * Armor variant of AdditionData that adds defense, health, mana, recovery and move speed bonuses.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[XmlType("AD")]
[Serializable()]
public class ArmorAdditionData : AdditionData {
    [XmlElement("DU")]
    public int m_defUp;
    [XmlElement("HU")]
    public int m_hpUp;
    [XmlElement("MU")]
    public int m_manaUp;
    [XmlElement("MRU")]
    public int m_manaRecoverUpRate;
    [XmlElement("SRU")]
    public int m_stamRecoverUpRate;
    [XmlElement("MSU")]
    public int m_moveSpeedUpRate;

    /// <summary>
    /// XmlSerializer needs this parameterless constructor; it leaves ID, quality and type at their
    /// defaults until the XML fills them.
    /// </summary>
    public ArmorAdditionData()
    {

    }
    public ArmorAdditionData(string ID, Equipment.EquipmentQuality quality)
    {
        this.m_ID = ID;
        this.m_quality = quality;
        // The two-argument constructor always marks the addition as Armor, whatever else is
        // passed.
        this.m_eqType = Equipment.EquipmentType.Armor;
    }
}
