/*
 * One mob entry, with a position, a mob ID and a level that defaults to 1.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlType("MD")]
public class SectionMobData
{
    [XmlElement("POS")]
    public int m_position;
    [XmlElement("SMID")]
    public string m_ID = string.Empty;
    [XmlElement("LV")]
    public int m_level = 1;
}
