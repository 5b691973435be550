/*
 * Armor entry in the equipment table that adds an armor type and a defense value defaulting to 1;
 * the ID constructor also sets the type to Armor.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[XmlType("ad")]
[Serializable()]
public class ArmorData : EquipmentData {
    [XmlElement("AT")]
    public Armor.ArmorType m_armorType;
    [XmlElement("D")]
    public int m_def = 1;

    public ArmorData()
    {

    }
    public ArmorData(string ID)
    {
        m_ID = ID;
        m_eqType = Equipment.EquipmentType.Armor;
    }
}
