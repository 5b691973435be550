/*
 * Holds one equipment level's trinket addition pools, split into one
 * TrinketAdditionLevelQualityData bucket per quality.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlType("TALD")]
[Serializable()]
public class TrinketAdditionLevelData {
    [XmlArray("TDLQL")]
    [XmlArrayItem("TDQ", typeof(TrinketAdditionLevelQualityData))]
    public List<TrinketAdditionLevelQualityData> m_LQDataList = new List<TrinketAdditionLevelQualityData>();

    public void Initialize()
    {
        // Appends EquipmentQualityTypeCount empty buckets, so bucket i lines up with quality index
        // i only when the list starts out empty.
        for (int i = 0; i < Equipment.EquipmentQualityTypeCount; i++)
        {
            m_LQDataList.Add(new TrinketAdditionLevelQualityData());
        }
    }
}
