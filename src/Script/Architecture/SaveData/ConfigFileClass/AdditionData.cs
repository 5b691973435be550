/*
 * Base for armor, weapon and trinket additions, holding an ID, a quality and the equipment type it
 * applies to.
 */
using UnityEngine;
using System.Xml.Serialization;


public class AdditionData {
    [XmlElement("AAID")]
    public string m_ID;
    [XmlElement("QU")]
    public Equipment.EquipmentQuality m_quality;
    [XmlElement("ET")]
    public Equipment.EquipmentType m_eqType;
}
