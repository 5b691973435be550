/*
 * Builds the trader's stock and shows it in a scroll. InitialGoodsList picks a maximum equipment
 * level from the player's highest character level, then asks DropLootHelper.DecideTraderEq for an
 * item per kind code and level, filling weapon, armor and trinket lists. The scroll opens through
 * timed Invoke calls, ShowBody gives the lists and cash display to a newly loaded body, and on
 * close the body is hidden, the scroll rolls away and ScrollCloseDone destroys it before calling
 * the caller's delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITrade : MonoBehaviour
{
    public UICashDisplay m_cashDisplay;

    Camp.OnUICloseDelegate m_onUICloseDelegate;
    UITradeBody m_tradeBody = null;

    /// <summary>
    /// Filled only by InitialGoodsList and never cleared, so that method must run before Show for
    /// the body to get stock, and a second call appends a second set.
    /// </summary>
    List<Equipment> m_weaponList = new List<Equipment>();
    List<Equipment> m_armorList = new List<Equipment>();
    List<Equipment> m_trinketList = new List<Equipment>();

    public void InitialGoodsList()
    {
        SaveTrunk playerSaveTrunk = SLWiz.GetSave();
        // The cap rises in steps of five: e.g. highest level 12 fails the <5 and <10 tests and
        // gets Level10, 4 gets Level0, and 30 or more gets Level30.
        int highestCharacterLevel = playerSaveTrunk.HighestCharacterLevel();
        // Starts at Level0 and is overwritten by whichever branch below matches.
        Equipment.EquipmentLevel maxAllowanceLevel = Equipment.EquipmentLevel.Level0;

        // Determine maximun allowed level of loot
        if (highestCharacterLevel < 5)
        {
            maxAllowanceLevel = Equipment.EquipmentLevel.Level0;
        }
        else if (highestCharacterLevel < 10)
        {
            maxAllowanceLevel = Equipment.EquipmentLevel.Level5;
        }
        else if (highestCharacterLevel < 15)
        {
            maxAllowanceLevel = Equipment.EquipmentLevel.Level10;
        }
        else if (highestCharacterLevel < 20)
        {
            maxAllowanceLevel = Equipment.EquipmentLevel.Level15;
        }
        else if (highestCharacterLevel < 25)
        {
            maxAllowanceLevel = Equipment.EquipmentLevel.Level20;
        }
        else if (highestCharacterLevel < 30)
        {
            maxAllowanceLevel = Equipment.EquipmentLevel.Level25;
        }
        else
        {
            maxAllowanceLevel = Equipment.EquipmentLevel.Level30;
        }



        // Add weapon kind 04 from level 0 to max allowance level
        for (int i = 0; i <= (int)maxAllowanceLevel; ++i)
        {
            // i runs from 0 up to and including the cap's integer value, cast back to a level each
            // time; an item is added only when DecideTraderEq returns true after filling both ref
            // values.
            EquipmentData equipData = null;
            AdditionData addData = null;
            if (DropLootHelper.DecideTraderEq(ref equipData, ref addData, (Equipment.EquipmentLevel)i, "04"))
            {
                // The explicit casts throw InvalidCastException if the data returned for this kind
                // code is not weapon data.
                m_weaponList.Add(new Weapon((WeaponData)equipData, (WeaponAdditionData)addData));
            }
        }
        // Add weapon kind 05 from level 0 to max allowance level
        for (int i = 0; i <= (int)maxAllowanceLevel; ++i)
        {
            // The weapon list ends up ordered by kind code 04, 05, then 06, each from the lowest
            // level up.
            EquipmentData equipData = null;
            AdditionData addData = null;
            if (DropLootHelper.DecideTraderEq(ref equipData, ref addData, (Equipment.EquipmentLevel)i, "05"))
            {
                m_weaponList.Add(new Weapon((WeaponData)equipData, (WeaponAdditionData)addData));
            }
        }
        // Add weapon kind 06 from level 0 to max allowance level
        for (int i = 0; i <= (int)maxAllowanceLevel; ++i)
        {
            EquipmentData equipData = null;
            AdditionData addData = null;
            if (DropLootHelper.DecideTraderEq(ref equipData, ref addData, (Equipment.EquipmentLevel)i, "06"))
            {
                m_weaponList.Add(new Weapon((WeaponData)equipData, (WeaponAdditionData)addData));
            }
        }



        // Add armor kind 01 from level 0 to max allowance level
        for (int i = 0; i <= (int)maxAllowanceLevel; ++i)
        {
            // Armor uses kind codes 01 to 03 in the same per-level pass.
            EquipmentData equipData = null;
            AdditionData addData = null;
            if (DropLootHelper.DecideTraderEq(ref equipData, ref addData, (Equipment.EquipmentLevel)i, "01"))
            {
                m_armorList.Add(new Armor((ArmorData)equipData, (ArmorAdditionData)addData));
            }
        }
        // Add armor kind 02 from level 0 to max allowance level
        for (int i = 0; i <= (int)maxAllowanceLevel; ++i)
        {
            EquipmentData equipData = null;
            AdditionData addData = null;
            if (DropLootHelper.DecideTraderEq(ref equipData, ref addData, (Equipment.EquipmentLevel)i, "02"))
            {
                m_armorList.Add(new Armor((ArmorData)equipData, (ArmorAdditionData)addData));
            }
        }
        // Add armor kind 03 from level 0 to max allowance level
        for (int i = 0; i <= (int)maxAllowanceLevel; ++i)
        {
            EquipmentData equipData = null;
            AdditionData addData = null;
            if (DropLootHelper.DecideTraderEq(ref equipData, ref addData, (Equipment.EquipmentLevel)i, "03"))
            {
                m_armorList.Add(new Armor((ArmorData)equipData, (ArmorAdditionData)addData));
            }
        }



        // Add trinket kind 07 from level 0 to max allowance level
        for (int i = 0; i <= (int)maxAllowanceLevel; ++i)
        {
            // Trinkets use kind codes 07 to 09 the same way.
            EquipmentData equipData = null;
            AdditionData addData = null;
            if (DropLootHelper.DecideTraderEq(ref equipData, ref addData, (Equipment.EquipmentLevel)i, "07"))
            {
                m_trinketList.Add(new Trinket((TrinketData)equipData, (TrinketAdditionData)addData));
            }
        }
        // Add trinket kind 08 from level 0 to max allowance level
        for (int i = 0; i <= (int)maxAllowanceLevel; ++i)
        {
            EquipmentData equipData = null;
            AdditionData addData = null;
            if (DropLootHelper.DecideTraderEq(ref equipData, ref addData, (Equipment.EquipmentLevel)i, "08"))
            {
                m_trinketList.Add(new Trinket((TrinketData)equipData, (TrinketAdditionData)addData));
            }
        }
        // Add trinket kind 09 from level 0 to max allowance level
        for (int i = 0; i <= (int)maxAllowanceLevel; ++i)
        {
            EquipmentData equipData = null;
            AdditionData addData = null;
            if (DropLootHelper.DecideTraderEq(ref equipData, ref addData, (Equipment.EquipmentLevel)i, "09"))
            {
                m_trinketList.Add(new Trinket((TrinketData)equipData, (TrinketAdditionData)addData));
            }
        }
    }

    public void Show(Camp.OnUICloseDelegate onUICloseDelegate)
    {

        m_onUICloseDelegate = onUICloseDelegate;
        animation.Play("SlidInScroll");

        // OpenScroll runs 0.4 s later and ShowBody 0.55 s after that; Invoke finds both by name.
        Invoke("OpenScroll", 0.4f);
    }

    void OpenScroll()
    {
        Ekho.PlaySound(Hermes.GetSoundSpecific().m_openScrollSE);
        animation.Play("OpenScroll");
        Invoke("ShowBody", 0.55f);
    }

    void ShowBody()
    {
        GameObject tradeBodyObject = Instantiate(Resources.Load(ResourcePath.TradeBodyObject), transform.position, Quaternion.identity) as GameObject;
        if (tradeBodyObject != null)
        {
            tradeBodyObject.transform.parent = this.transform;

            m_tradeBody = tradeBodyObject.GetComponent<UITradeBody>();
            // If InitialGoodsList was never called these lists are empty.
            m_tradeBody.Initialize(m_weaponList, m_armorList, m_trinketList);
            m_tradeBody.Show(OnBodyClose, m_cashDisplay);
        }
    }

    void OnBodyClose()
    {
        if (m_tradeBody != null)
        {
            // Only hidden here; it is destroyed in ScrollCloseDone 0.9 s later, after CloseScroll
            // and SlideOutScroll.
            m_tradeBody.gameObject.SetActive(false);
        }
        animation.Play("CloseScroll");
        Invoke("SlideOutScroll", 0.6f);
    }

    void SlideOutScroll()
    {
        animation.Play("SlidOutScroll");
        Invoke("ScrollCloseDone", 0.3f);
    }

    void ScrollCloseDone()
    {
        if (m_tradeBody != null)
        {
            GameObject.Destroy(m_tradeBody.gameObject);
            m_tradeBody = null;
            // Unloads assets left unreferenced once the body is destroyed; skipped when no body
            // was created.
            Resources.UnloadUnusedAssets();
        }

        if (m_onUICloseDelegate != null)
        {
            // Called even when no body was ever created.
            m_onUICloseDelegate();
        }
    }
}
