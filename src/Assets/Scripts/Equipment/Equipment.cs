/*
 * Defines the abstract base for equipment items: subclasses supply pricing, IDs, quality and
 * localized text, while static tables here map the level and quality enums to numbers and colors
 * by their underlying integer value.
 */
using UnityEngine;

public abstract class Equipment
{
    public EquipmentType m_eqType;

    /// <summary>
    /// Stays -1 unless a subclass constructor stores a save index, as Armor's three-argument
    /// constructor does.
    /// </summary>
    public int m_indexInSave = -1;
    public abstract int BuyValue();
    public abstract int SellValue();
    public abstract string EqID();
    public abstract string AdditionID();
    public abstract EquipmentQuality Quality();
    public abstract string TypeString(GameDef.Language lang);
    public abstract string LocalizedName(GameDef.Language lang);
    public abstract string LocalizedDesc(GameDef.Language lang);
    public abstract string SpriteName();

    // Only Armor are using------START
    public enum EquipmentLevel
    {
        Level0  = 0,
        Level5  = 1,
        Level10 = 2,
        Level15 = 3,
        Level20 = 4,
        Level25 = 5,
        Level30 = 6
    }

    /// <summary>
    /// Seven entries indexed by (int)EquipmentLevel, so Level15 (3) maps to 15; adding an enum
    /// value needs a matching entry here.
    /// </summary>
    public static int[] EQUIPMENT_LEVEL_LIMIT =
    {
        0,
        5,
        10,
        15,
        20,
        25,
        30,
    };
    // Only Armor are using------END

    public static int      EquipmentLevelTypeCount = 7;
    /// <summary>
    /// Seven colors, matching the count of EquipmentQuality values.
    /// </summary>
    public static Color[] COLOR_OF_EQ_QUALITY =
    {
        Util.ColorConvert(255,255,255),
        Util.ColorConvert(0,255,44),
        Util.ColorConvert(0,34,255),
        Util.ColorConvert(100,0,165),
        Util.ColorConvert(255,100,0),
        Util.ColorConvert(255,215,0),
        Util.ColorConvert(0,0,0)
    };

    // Buy         Sell
    // (Value * Multi)  * 10%
    public static float[] EQUIPMENT_QUALITY_VALUE_MULTI =
    {
        1.0f,
        1.5f,
        4.0f,
        8.0f,
        16.0f,
        30.0f,
        100.0f
    };

    /// <summary>
    /// Armor's buy price multiplies by EQUIPMENT_QUALITY_VALUE_MULTI at (int)quality, so Legendary
    /// (4) uses 16.0; this count matches that table's seven entries.
    /// </summary>
    public static int EquipmentQualityTypeCount = 7;

    public enum EquipmentType
    {
        Armor   = 0,
        Weapon  = 1,
        Trinket = 2
    }

    public enum EquipmentQuality
    {
        Normal      = 0,
        Superior    = 1,
        Rare        = 2,
        Epic        = 3,
        Legendary   = 4,
        Unique      = 5,
        Souvenir    = 6
    }


}

public static class EquipmentBuilder
{
    public static Equipment GetEquipment(string ID)
    {
        return null;
    }

    public static Equipment GetEquipment(string ID, Equipment.EquipmentQuality quality)
    {
        return null;
    }

    public static Equipment GetEquipment(Equipment.EquipmentLevel eqLevel)
    {
        return null;
    }

    public static Equipment GetEquipment(Equipment.EquipmentLevel eqLevel, Equipment.EquipmentQuality quality)
    {
        return null;
    }
}
