/*
 * Holds a pool of weapon additions for one level and quality, from which GrabOne draws a random
 * entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlType("WALQD")]
[Serializable()]
public class WeaponAdditionLevelQualityData {

    [XmlArray("WADL")]
    [XmlArrayItem("WAD", typeof(WeaponAdditionData))]
    public List<WeaponAdditionData> m_weaponAdditions = new List<WeaponAdditionData>();

    public AdditionData GrabOne()
    {
        if (m_weaponAdditions.Count == 0)
        {
            // An empty pool yields null.
            return null;
        }
        // The int overload of Random.Range excludes the maximum, so every index from 0 to Count-1
        // can be picked.
        return m_weaponAdditions[UnityEngine.Random.Range(0, m_weaponAdditions.Count)];
    }
}
