/*
 * Holds the fields shared by the armor, weapon and trinket entries in the equipment table: level,
 * value, type, ID, icon name, addition rates and candidate unique addition IDs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class EquipmentData {
    [XmlElement("EL")]
    public Equipment.EquipmentLevel m_eqLevel;
    [XmlElement("V")]
    public int m_value;
    [XmlElement("ET")]
    public Equipment.EquipmentType m_eqType;
    [XmlElement("AID")]
    public string m_ID = string.Empty;
    [XmlElement("ISN")]
    public string m_iconSpriteName = string.Empty;
    /// <summary>
    /// Five rates by default, with all 100 in the first slot; an XML entry without AR keeps this
    /// default.
    /// </summary>
    [XmlArray("AR")]
    [XmlArrayItem("R", typeof(float))]
    public float[] m_additionRate = new float[] { 100f, 0f, 0f, 0f, 0f };  //白紫金力方筛子
    [XmlArray("UR")]
    [XmlArrayItem("ID", typeof(string))]
    public List<string> m_possibleUniqueAdditionID = new List<string>();
}
