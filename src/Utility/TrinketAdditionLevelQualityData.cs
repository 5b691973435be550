/*
 * Holds a pool of trinket additions for one level and quality, from which GrabOne draws a random
 * entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlType("TALQD")]
[Serializable()]
public class TrinketAdditionLevelQualityData {

    [XmlArray("TADL")]
    [XmlArrayItem("TAD", typeof(TrinketAdditionData))]
    public List<TrinketAdditionData> m_trinketAdditions = new List<TrinketAdditionData>();

    public AdditionData GrabOne()
    {
        if (m_trinketAdditions.Count == 0)
        {
            // An empty pool yields null.
            return null;
        }
        // The int overload of Random.Range excludes the maximum, so every index from 0 to Count-1
        // can be picked.
        return m_trinketAdditions[UnityEngine.Random.Range(0, m_trinketAdditions.Count)];
    }
}
