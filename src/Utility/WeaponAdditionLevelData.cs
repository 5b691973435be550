/*
 * Holds one equipment level's weapon addition pools, split into one WeaponAdditionLevelQualityData
 * bucket per quality.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlType("WALD")]
[Serializable()]
public class WeaponAdditionLevelData {
    [XmlArray("WDLQL")]
    [XmlArrayItem("WDQ", typeof(WeaponAdditionLevelQualityData))]
    public List<WeaponAdditionLevelQualityData> m_LQDataList = new List<WeaponAdditionLevelQualityData>();

    public void Initialize()
    {
        // Appends EquipmentQualityTypeCount empty buckets, so bucket i lines up with quality index
        // i only when the list starts out empty.
        for (int i = 0; i < Equipment.EquipmentQualityTypeCount; i++)
        {
            m_LQDataList.Add(new WeaponAdditionLevelQualityData());
        }
    }
}
