/*
 * Fills a panel of NGUI labels with a unit's stats, which EquippedUnitStats computes from the unit
 * data, the level data and the equipped armor, weapon and trinket. Each stat label starts with an
 * NGUI color tag, then the value. A stat gets the magic tag when its Up flag is set and the normal
 * tag otherwise. The second overload also builds stats with one slot swapped for a candidate item.
 * It then appends the signed difference to each stat, inside a raise or decrease tag. Both
 * overloads end with a Refresh broadcast once every label has been written.
 */
using UnityEngine;
using System;

public class UIEquipmentUnitStats : MonoBehaviour {
	public UILabel m_level;
    public UILabel m_hp;
    public UILabel m_mp;
    public UILabel m_mpRecover;
    public UILabel m_spRecover;
    public UILabel m_atk;
    public UILabel m_aspd;
    public UILabel m_def;
    public UILabel m_movSpd;
    public UILabel m_lifeSteal;
    public UILabel m_manaSteal;

	/// <summary>
	/// These are NGUI inline color tags. Each value is appended directly after one, so every stat
	/// label begins with the tag that colors it.
	/// </summary>
	private string NORMAL_COLOR_STYLING = "[333333]";
	private string MAGIC_COLOR_STYLING = "[1F3D7A]";
	/// <summary>
	/// The raise and decrease tags are used only by the comparing overload, where they color the
	/// difference that follows the base value.
	/// </summary>
	private string STATS_RAISE_COLOR_STYLING = "[005C00]";
	private string STATS_DECREASE_COLOR_STYLING = "[5A0000]";

    /// <summary>
    /// This is the plain display with no comparison. One stats object is built, and its ten stat
    /// values plus the level are written to the labels.
    /// </summary>
    public void SetDisplayStats(UnitData unitData, UnitLevelData unitLevelData, Armor armor, Weapon weapon, Trinket trinket) {
        EquippedUnitStats detailStats = new EquippedUnitStats(unitData, unitLevelData, armor, weapon, trinket);

        // The level label gets no color tag, unlike every stat label below.
        m_level.text = unitLevelData.m_level.ToString();
		string str = detailStats.MaxHPUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        str += detailStats.MaxHP.ToString();
        m_hp.text = str;
		str = detailStats.MaxMPUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        str += detailStats.MaxMP.ToString();
        m_mp.text = str;
		str = detailStats.ManaRecoverPercentRateUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        // The rate is shown as a percentage with one decimal, so a rate of 0.053 reads 5.3.
        str += (Math.Round(detailStats.ManaRecoverPercentRate * 100f, 1)).ToString();
        m_mpRecover.text = str;
		str = detailStats.StamRecoverAmountUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        str += detailStats.StamRecoverAmount.ToString();
        m_spRecover.text = str;
		str = detailStats.AtkUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        str += detailStats.Atk.ToString();
        m_atk.text = str;
		str = detailStats.ASpdUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        // Attack speed is rounded to two decimals before it is displayed.
        str += System.Math.Round(detailStats.ASpd, 2).ToString();
        m_aspd.text = str;
		str = detailStats.DefUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        str += detailStats.Def.ToString();
        m_def.text = str;
		str = detailStats.MoveSpeedUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        str += detailStats.MoveSpeed.ToString();
        m_movSpd.text = str;
		str = detailStats.LifeStealUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        str += detailStats.LifeSteal.ToString();
        m_lifeSteal.text = str;
		str = detailStats.ManaStealUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
        str += detailStats.ManaSteal.ToString();
        m_manaSteal.text = str;


        // The broadcast is sent only after all labels are set, so any receiver of Refresh sees the
        // new text.
        NGUITools.Broadcast("Refresh");

    }

	/// <summary>
	/// This overload shows the same values as the first one. It adds a preview of putting
	/// comparingEquipment into the slot that matches its m_eqType, with the other two equipped
	/// items kept.
	/// </summary>
	public void SetDisplayStats(UnitData unitData, UnitLevelData unitLevelData, Armor armor, Weapon weapon, Trinket trinket, Equipment comparingEquipment) {
		EquippedUnitStats detailStats = new EquippedUnitStats(unitData, unitLevelData, armor, weapon, trinket);
		EquippedUnitStats comparingStats = null;
		// The candidate is cast to its slot's class according to its type tag. detailStats stays
		// the current loadout, and comparingStats holds the loadout with the swap.
		switch(comparingEquipment.m_eqType) {
			case Equipment.EquipmentType.Armor:
				comparingStats = new EquippedUnitStats(unitData, unitLevelData, (comparingEquipment as Armor), weapon, trinket);
				break;
			case Equipment.EquipmentType.Weapon:
				comparingStats = new EquippedUnitStats(unitData, unitLevelData, armor, (comparingEquipment as Weapon), trinket);
				break;
			case Equipment.EquipmentType.Trinket:
				comparingStats = new EquippedUnitStats(unitData, unitLevelData, armor, weapon, (comparingEquipment as Trinket));
				break;
		}


		m_level.text = unitLevelData.m_level.ToString();
		string str = detailStats.MaxHPUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += detailStats.MaxHP.ToString();
		// Text is added only when the values differ, so equal values leave just the base number.
		// Example: a current MaxHP of 120 and a candidate value of 150 give the base tag, 120,
		// then the raise tag and +30, with no separator between them.
		if(comparingStats.MaxHP > detailStats.MaxHP) {
			str += STATS_RAISE_COLOR_STYLING;
			str += "+" + (comparingStats.MaxHP - detailStats.MaxHP).ToString();
		} else if(comparingStats.MaxHP < detailStats.MaxHP) {
			str += STATS_DECREASE_COLOR_STYLING;
			// The difference is always taken as the larger value minus the smaller, and the sign
			// is written by hand, so the printed number is never negative.
			str += "-" + (detailStats.MaxHP - comparingStats.MaxHP).ToString();
		}
		m_hp.text = str;
		str = detailStats.MaxMPUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += detailStats.MaxMP.ToString();
		if(comparingStats.MaxMP > detailStats.MaxMP) {
			str += STATS_RAISE_COLOR_STYLING;
			str += "+" + (comparingStats.MaxMP - detailStats.MaxMP).ToString();
		} else if(comparingStats.MaxMP < detailStats.MaxMP) {
			str += STATS_DECREASE_COLOR_STYLING;
			str += "-" + (detailStats.MaxMP - comparingStats.MaxMP).ToString();
		}
		m_mp.text = str;
		str = detailStats.ManaRecoverPercentRateUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += (Math.Round(detailStats.ManaRecoverPercentRate * 100f, 1)).ToString();
		if(comparingStats.ManaRecoverPercentRate > detailStats.ManaRecoverPercentRate) {
			str += STATS_RAISE_COLOR_STYLING;
			// The difference is scaled and rounded after subtracting. Rates of 0.05 now and 0.08
			// with the candidate therefore show +3.
			str += "+" + (Math.Round((comparingStats.ManaRecoverPercentRate - detailStats.ManaRecoverPercentRate) * 100f, 1)).ToString();
		} else if(comparingStats.ManaRecoverPercentRate < detailStats.ManaRecoverPercentRate) {
			str += STATS_DECREASE_COLOR_STYLING;
			str += "-" + (Math.Round((detailStats.ManaRecoverPercentRate - comparingStats.ManaRecoverPercentRate) * 100f, 1)).ToString();
		}
		m_mpRecover.text = str;
		str = detailStats.StamRecoverAmountUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += detailStats.StamRecoverAmount.ToString();
		if(comparingStats.StamRecoverAmount > detailStats.StamRecoverAmount) {
			str += STATS_RAISE_COLOR_STYLING;
			str += "+" + (comparingStats.StamRecoverAmount - detailStats.StamRecoverAmount).ToString();
		} else if(comparingStats.StamRecoverAmount < detailStats.StamRecoverAmount) {
			str += STATS_DECREASE_COLOR_STYLING;
			str += "-" + (detailStats.StamRecoverAmount - comparingStats.StamRecoverAmount).ToString();
		}
		m_spRecover.text = str;
		str = detailStats.AtkUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += detailStats.Atk.ToString();
		if(comparingStats.Atk > detailStats.Atk) {
			str += STATS_RAISE_COLOR_STYLING;
			str += "+" + (comparingStats.Atk - detailStats.Atk).ToString();
		} else if(comparingStats.Atk < detailStats.Atk) {
			str += STATS_DECREASE_COLOR_STYLING;
			str += "-" + (detailStats.Atk - comparingStats.Atk).ToString();
		}
		m_atk.text = str;
		str = detailStats.ASpdUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += System.Math.Round(detailStats.ASpd, 2).ToString();
		if(comparingStats.ASpd > detailStats.ASpd) {
			str += STATS_DECREASE_COLOR_STYLING;
			// The base value and its difference are each rounded to two decimals on their own, so
			// the difference is not computed from the rounded base values.
			str += "+" + System.Math.Round(comparingStats.ASpd - detailStats.ASpd, 2).ToString();
		} else if(comparingStats.ASpd < detailStats.ASpd) {
			str += STATS_RAISE_COLOR_STYLING;
			str += "-" + System.Math.Round(detailStats.ASpd - comparingStats.ASpd, 2).ToString();
		}
		m_aspd.text = str;
		str = detailStats.DefUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += detailStats.Def.ToString();
		if(comparingStats.Def > detailStats.Def) {
			str += STATS_RAISE_COLOR_STYLING;
			str += "+" + (comparingStats.Def - detailStats.Def).ToString();
		} else if(comparingStats.Def < detailStats.Def) {
			str += STATS_DECREASE_COLOR_STYLING;
			str += "-" + (detailStats.Def - comparingStats.Def).ToString();
		}
		m_def.text = str;
		str = detailStats.MoveSpeedUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += detailStats.MoveSpeed.ToString();
		if(comparingStats.MoveSpeed > detailStats.MoveSpeed) {
			str += STATS_RAISE_COLOR_STYLING;
			str += "+" + (comparingStats.MoveSpeed - detailStats.MoveSpeed).ToString();
		} else if(comparingStats.MoveSpeed < detailStats.MoveSpeed) {
			str += STATS_DECREASE_COLOR_STYLING;
			str += "-" + (detailStats.MoveSpeed - comparingStats.MoveSpeed).ToString();
		}
		m_movSpd.text = str;
		str = detailStats.LifeStealUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += detailStats.LifeSteal.ToString();
		if(comparingStats.LifeSteal > detailStats.LifeSteal) {
			str += STATS_RAISE_COLOR_STYLING;
			str += "+" + (comparingStats.LifeSteal - detailStats.LifeSteal).ToString();
		} else if(comparingStats.LifeSteal < detailStats.LifeSteal) {
			str += STATS_DECREASE_COLOR_STYLING;
			str += "-" + (detailStats.LifeSteal - comparingStats.LifeSteal).ToString();
		}
		m_lifeSteal.text = str;
		str = detailStats.ManaStealUp ? MAGIC_COLOR_STYLING : NORMAL_COLOR_STYLING;
		str += detailStats.ManaSteal.ToString();
		if(comparingStats.ManaSteal > detailStats.ManaSteal) {
			str += STATS_RAISE_COLOR_STYLING;
			str += "+" + (comparingStats.ManaSteal - detailStats.ManaSteal).ToString();
		} else if(comparingStats.ManaSteal < detailStats.ManaSteal) {
			str += STATS_DECREASE_COLOR_STYLING;
			str += "-" + (detailStats.ManaSteal - comparingStats.ManaSteal).ToString();
		}
		m_manaSteal.text = str;


		// As in the first overload, the broadcast comes after every label has been written.
		NGUITools.Broadcast("Refresh");

	}
}
