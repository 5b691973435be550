/*
 * Root XML container for the random addition pools, kept in three lists for armor, weapon and
 * trinket. After Initialize, each list holds one level entry per equipment level type. Each level
 * entry holds one quality bucket per quality type, and GrabOne draws a random addition from a
 * bucket.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


[XmlRoot("ADC")]
[Serializable()]
public class AdditionDataCollection {
    [XmlArray("ADLL")]
    [XmlArrayItem("ADL", typeof(ArmorAdditionLevelData))]
    public List<ArmorAdditionLevelData> m_armorAdditionLDataList = new List<ArmorAdditionLevelData>();
    [XmlArray("WDLL")]
    [XmlArrayItem("WDL", typeof(WeaponAdditionLevelData))]
    public List<WeaponAdditionLevelData> m_weaponAdditionLDataList = new List<WeaponAdditionLevelData>();
    [XmlArray("TDLL")]
    [XmlArrayItem("TDL", typeof(TrinketAdditionLevelData))]
    public List<TrinketAdditionLevelData> m_trinketAdditionLDataList = new List<TrinketAdditionLevelData>();

    /// <summary>
    /// Builds the blank grid. Calling it on a collection that already has entries appends a further
    /// full set instead of replacing them.
    /// </summary>
    public void Initialize()
    {
        for (int i = 0; i < Equipment.EquipmentLevelTypeCount; i++)
        {
            ArmorAdditionLevelData data = new ArmorAdditionLevelData();
            data.Initialize();
            m_armorAdditionLDataList.Add(data);
        }
        for (int i = 0; i < Equipment.EquipmentLevelTypeCount; i++)
        {
            WeaponAdditionLevelData data = new WeaponAdditionLevelData();
            data.Initialize();
            m_weaponAdditionLDataList.Add(data);
        }
        for (int i = 0; i < Equipment.EquipmentLevelTypeCount; i++)
        {
            TrinketAdditionLevelData data = new TrinketAdditionLevelData();
            data.Initialize();
            m_trinketAdditionLDataList.Add(data);
        }
    }
}
