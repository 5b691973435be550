/*
 * Holds a pool of armor additions for one level and quality, from which GrabOne draws a random
 * entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlType("ADLQD")]
[Serializable()]
public class ArmorAdditionLevelQualityData {

    [XmlArray("AADL")]
    [XmlArrayItem("AAD", typeof(ArmorAdditionData))]
    public List<ArmorAdditionData> m_armorAdditions = new List<ArmorAdditionData>();

    public AdditionData GrabOne()
    {
        // An empty pool yields null, so callers get nothing back from that roll.
        if (m_armorAdditions.Count == 0)
        {
            return null;
        }
        // The int overload of Random.Range excludes the maximum, so every index from 0 to Count-1
        // can be picked.
        return m_armorAdditions[UnityEngine.Random.Range(0, m_armorAdditions.Count)];
    }
}
