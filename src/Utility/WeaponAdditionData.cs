/*
 * Weapon variant of AdditionData that adds damage, health, mana, attack speed, life steal and mana
 * steal bonuses.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[XmlType("WD")]
[Serializable()]
public class WeaponAdditionData : AdditionData {
    [XmlElement("AU")]
    public float m_dpsUp;
    [XmlElement("JU")]
    public int m_hpUp;
    [XmlElement("MU")]
    public int m_manaUp;
    [XmlElement("ASU")]
    public int m_aSpdUpRate;
    [XmlElement("LS")]
    public int m_lifeStealRate;
    [XmlElement("MS")]
    public int m_manaStealRate;

    /// <summary>
    /// XmlSerializer needs this parameterless constructor; it leaves ID, quality and type for the
    /// XML to fill.
    /// </summary>
    public WeaponAdditionData()
    {

    }
    public WeaponAdditionData(string ID, Equipment.EquipmentQuality quality)
    {
        this.m_ID = ID;
        this.m_quality = quality;
        // The two-argument constructor always marks the addition as Weapon.
        this.m_eqType = Equipment.EquipmentType.Weapon;
    }
}
