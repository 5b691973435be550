/*
 * Trinket equipment entry that adds attack and defense, both 0 by default. Having no XmlElement
 * attribute, they are serialized under their field names.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[XmlType("td")]
[Serializable()]
public class TrinketData : EquipmentData {
    public int m_atk = 0;
    public int m_def = 0;

    public TrinketData()
    {

    }
    public TrinketData(string ID)
    {
        m_ID = ID;
        m_eqType = Equipment.EquipmentType.Trinket;
    }
}
