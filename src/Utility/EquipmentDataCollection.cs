/*
 * Root XML container for the editable equipment table, with separate armor, weapon and trinket
 * lists. Each kind offers the same three operations: add at the end, insert at a position and
 * delete by position. Add and insert first scan for the ID and refuse a duplicate by returning
 * false, leaving the list untouched. IDs only need to be unique within one kind, so an armor and a
 * weapon may share one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("UDC")]
[Serializable()]
public class EquipmentDataCollection {
    [XmlArray("ADL")]
    [XmlArrayItem("AD", typeof(ArmorData))]
    public List<ArmorData> m_armorDataList = new List<ArmorData>();
    [XmlArray("WDL")]
    [XmlArrayItem("WD", typeof(WeaponData))]
    public List<WeaponData> m_weaponDataList = new List<WeaponData>();
    [XmlArray("TDL")]
    [XmlArrayItem("TD", typeof(TrinketData))]
    public List<TrinketData> m_trinketDataList = new List<TrinketData>();

    /// <summary>
    /// Uses ordinal, case-sensitive string equality over every entry, so the cost grows with the
    /// list length.
    /// </summary>
    private bool ContainsArmorID(string ID)
    {
        foreach(ArmorData data in m_armorDataList)
        {
            if (data.m_ID == ID)
            {
                return true;
            }
        }
        return false;
    }

    public bool AddNewArmor(string ID)
    {
        if (ContainsArmorID(ID))
        {
            return false;
        }
        // The new entry carries only its ID and type; every other field keeps ArmorData's
        // defaults, such as m_def of 1.
        m_armorDataList.Add(new ArmorData(ID));
        return true;
    }
    /// <summary>
    /// index may range from 0 to Count. Outside that range List.Insert throws
    /// ArgumentOutOfRangeException, but only after the duplicate check has passed.
    /// </summary>
    public bool InsertNewArmor(int index, string ID)
    {
        if (ContainsArmorID(ID))
        {
            return false;
        }
        m_armorDataList.Insert(index, new ArmorData(ID));
        return true;
    }
    /// <summary>
    /// There is no ID check here, and an index outside 0 to Count-1 makes RemoveAt throw.
    /// </summary>
    public void DeleteArmor(int index)
    {
        m_armorDataList.RemoveAt(index);
    }
    //--------------------------
    private bool ContainsWeaponID(string ID)
    {
        foreach (WeaponData data in m_weaponDataList)
        {
            if (data.m_ID == ID)
            {
                return true;
            }
        }
        return false;
    }

    public bool AddNewWeapon(string ID)
    {
        if (ContainsWeaponID(ID))
        {
            return false;
        }
        m_weaponDataList.Add(new WeaponData(ID));
        return true;
    }
    public bool InsertNewWeapon(int index, string ID)
    {
        if (ContainsWeaponID(ID))
        {
            return false;
        }
        m_weaponDataList.Insert(index, new WeaponData(ID));
        return true;
    }
    public void DeleteWeapon(int index)
    {
        m_weaponDataList.RemoveAt(index);
    }
    //---------------------------
    private bool ContainsTrinketID(string ID)
    {
        foreach (TrinketData data in m_trinketDataList)
        {
            if (data.m_ID == ID)
            {
                return true;
            }
        }
        return false;
    }

    public bool AddNewTrinket(string ID)
    {
        if (ContainsTrinketID(ID))
        {
            return false;
        }
        m_trinketDataList.Add(new TrinketData(ID));
        return true;
    }
    public bool InsertNewTrinket(int index, string ID)
    {
        if (ContainsTrinketID(ID))
        {
            return false;
        }
        m_trinketDataList.Insert(index, new TrinketData(ID));
        return true;
    }
    public void DeleteTrinket(int index)
    {
        m_trinketDataList.RemoveAt(index);
    }
}
