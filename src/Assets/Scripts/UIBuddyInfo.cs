/*
 * Fills the status panel for one character. It combines the unit data, the chosen level row and
 * the equipped armor, weapon and trinket into EquippedUnitStats, then writes one localized "label:
 * value" line per stat, plus role and equipment-type text. Each equipment slot either shows the
 * item's localized name with an icon whose press opens an item dialog, or is cleared when the slot
 * is null. Show and Hide toggle the whole game object.
 */
using System;
using UnityEngine;

public class UIBuddyInfo : MonoBehaviour
{
	public UIExpBar m_expBar;
	public UILabel m_role;
	public UILabel m_equipmentType;
	public UILabel m_range;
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
	public UILabel m_weaponName;
	public UILabel m_armorName;
	public UILabel m_trinketName;
	public UIInvGrid m_weaponIcon;
	public UIInvGrid m_armorIcon;
	public UIInvGrid m_trinketIcon;
	public void SetDisplayStats(UnitData unitData, UnitLevelData unitLevelData, Armor armor, Weapon weapon, Trinket trinket, int exp)
	{
		// The displayed stats come from EquippedUnitStats, so they include the effects of the
		// equipment passed in.
		EquippedUnitStats equippedUnitStats = new EquippedUnitStats(unitData, unitLevelData, armor, weapon, trinket);
		this.m_expBar.Set(exp);
		// The role line is the localized "role" word, a colon and then the role name; a role
		// outside the three cases leaves only the prefix.
		string roleText = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "role") + ": ";
		switch (unitData.m_role)
		{
		case UnitDefine.Role.Tank:
			roleText += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "role_tank");
			break;
		case UnitDefine.Role.Damage:
			roleText += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "role_dmg");
			break;
		case UnitDefine.Role.Support:
			roleText += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "role_support");
			break;
		}
		this.m_role.text = roleText;
		// Builds "weapon type | armor type"; an unmatched type leaves its side of the separator
		// empty, for example " | " followed by the armor name.
		string equipmentTypeText = string.Empty;
		switch (unitData.m_weaponType)
		{
		case Weapon.WeaponType.Glove:
			equipmentTypeText += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "eqType_Glove");
			break;
		case Weapon.WeaponType.Bracer:
			equipmentTypeText += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "eqType_Bracer");
			break;
		case Weapon.WeaponType.Orb:
			equipmentTypeText += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "eqType_Orb");
			break;
		}
		equipmentTypeText += " | ";
		switch (unitData.m_armorType)
		{
		case Armor.ArmorType.Heavy:
			equipmentTypeText += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "eqType_HearyArmor");
			break;
		case Armor.ArmorType.Medium:
			equipmentTypeText += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "eqType_MediumArmor");
			break;
		case Armor.ArmorType.Light:
			equipmentTypeText += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "eqType_LightArmor");
			break;
		}
		this.m_equipmentType.text = equipmentTypeText;
		// Range ignores equipment, because it is read from the level row rather than from
		// equippedUnitStats.
		this.m_range.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "rng") + ": " + unitLevelData.m_rng.ToString();
		this.m_hp.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "hp") + ": " + equippedUnitStats.MaxHP.ToString();
		this.m_mp.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "mp") + ": " + equippedUnitStats.MaxMP.ToString();
		this.m_mpRecover.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "mp_recover") + ": " + equippedUnitStats.ManaRecoverPercentRate.ToString();
		this.m_spRecover.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "stam_recover") + ": " + equippedUnitStats.StamRecoverAmount.ToString();
		this.m_atk.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "atk") + ": " + equippedUnitStats.Atk.ToString();
		this.m_aspd.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "aspd") + ": " + equippedUnitStats.ASpd.ToString();
		this.m_def.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "def") + ": " + equippedUnitStats.Def.ToString();
		this.m_movSpd.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "move_speed") + ": " + equippedUnitStats.MoveSpeed.ToString();
		this.m_lifeSteal.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "life_steal") + ": " + equippedUnitStats.LifeSteal.ToString();
		this.m_manaSteal.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "mana_steal") + ": " + equippedUnitStats.ManaSteal.ToString();
		// Each filled slot writes its name and hooks ShowEquipmentInfo as the icon's press
		// handler. A null item blanks the name and clears the icon, so nothing from a previously
		// shown character remains.
		if (weapon != null)
		{
			this.m_weaponName.text = weapon.LocalizedName(GameDef.UsingLanguage);
			this.m_weaponIcon.SetDisplayingEquipment(weapon, new UIStorageBody.ShowEquipItemDialogDelegate(this.ShowEquipmentInfo));
		}
		else
		{
			this.m_weaponName.text = string.Empty;
			this.m_weaponIcon.Clear();
		}
		if (armor != null)
		{
			this.m_armorName.text = armor.LocalizedName(GameDef.UsingLanguage);
			this.m_armorIcon.SetDisplayingEquipment(armor, new UIStorageBody.ShowEquipItemDialogDelegate(this.ShowEquipmentInfo));
		}
		else
		{
			this.m_armorName.text = string.Empty;
			this.m_armorIcon.Clear();
		}
		if (trinket != null)
		{
			this.m_trinketName.text = trinket.LocalizedName(GameDef.UsingLanguage);
			this.m_trinketIcon.SetDisplayingEquipment(trinket, new UIStorageBody.ShowEquipItemDialogDelegate(this.ShowEquipmentInfo));
		}
		else
		{
			this.m_trinketName.text = string.Empty;
			this.m_trinketIcon.Clear();
		}
		// NGUITools.Broadcast sends a "Refresh" message to active game objects once all labels are
		// set.
		NGUITools.Broadcast("Refresh");
	}
	public void Show()
	{
		base.gameObject.SetActive(true);
	}
	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
	/// <summary>
	/// Creates a new item dialog from ResourcePath.ItemDialogObject on each press, parents it under
	/// this panel at z -10, and opens it with OnCloseEquipmentInfoDialog as the close callback. If
	/// the prefab has no UIItemDialog, the instance stays in place but nothing is shown and no
	/// sound plays.
	/// </summary>
	public void ShowEquipmentInfo(Equipment eq)
	{
		GameObject itemDialogObj = UnityEngine.Object.Instantiate(Resources.Load(ResourcePath.ItemDialogObject)) as GameObject;
		itemDialogObj.transform.parent = base.transform;
		itemDialogObj.transform.localPosition = new Vector3(0f, 0f, -10f);
		NGUITools.AddChild(itemDialogObj);
		UIItemDialog itemDialog = itemDialogObj.GetComponent<UIItemDialog>();
		if (itemDialog != null)
		{
			itemDialog.ShowEquipment(eq, null, new Camp.OnUICloseDelegate(this.OnCloseEquipmentInfoDialog), string.Empty, false, true);
			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpecific.m_gridPressSE);
		}
	}
	/// <summary>
	/// Only plays the close sound.
	/// </summary>
	private void OnCloseEquipmentInfoDialog()
	{
		SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		Ekho.PlaySound(soundSpecific.m_closeButtonPressSE);
	}
}
