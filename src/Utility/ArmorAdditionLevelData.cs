/*
 * Holds one equipment level's armor addition pools, split into one ArmorAdditionLevelQualityData
 * bucket per quality.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

//--------------------------
[XmlType("ADLD")]
[Serializable()]
public class ArmorAdditionLevelData {
    [XmlArray("ADLQL")]
    [XmlArrayItem("ADQ", typeof(ArmorAdditionLevelQualityData))]
    public List<ArmorAdditionLevelQualityData> m_LQDataList = new List<ArmorAdditionLevelQualityData>();

    /// <summary>
    /// Appends EquipmentQualityTypeCount empty buckets, so bucket i lines up with quality index i
    /// only when the list starts out empty.
    /// </summary>
    public void Initialize()
    {
        for (int i = 0; i < Equipment.EquipmentQualityTypeCount; i++)
        {
            m_LQDataList.Add(new ArmorAdditionLevelQualityData());
        }
    }
}
