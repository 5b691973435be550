/*
 * Weapon equipment entry that adds a weapon type, attack defaulting to 1 and attack speed
 * defaulting to 1.5.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[XmlType("wd")]
[Serializable()]
public class WeaponData : EquipmentData {
    [XmlElement("WT")]
    public Weapon.WeaponType m_weaponType;
    [XmlElement("A")]
    public int m_atk = 1;
    [XmlElement("SP")]
    public float m_aSpd = 1.5f;

    public WeaponData()
    {

    }
    public WeaponData(string ID)
    {
        m_ID = ID;
        // The ID constructor also sets the equipment type to Weapon; the parameterless one leaves
        // it for the XML.
        m_eqType = Equipment.EquipmentType.Weapon;
    }
}
