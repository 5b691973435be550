/*
 * Drives a shop panel for the food item. It shows the restore and carry levels, the owned count
 * against the carry cap, the upgrade prices and the buy price, all read from a SaveTrunk and from
 * GameDef tables. Setup has to run before anything else, because every handler reads the SaveTrunk
 * it stores. Show stores three caller callbacks. The upgrade buttons open a confirm dialog whose
 * right button calls the matching callback, while the buy button calls its callback directly.
 * Labels are written only in Setup, so they keep showing the values read at that call until Setup
 * runs again.
 */
using UnityEngine;

public class UIFoodTrade : MonoBehaviour {
    /// <summary>
    /// These callbacks take no arguments, so what an upgrade or a purchase actually does is left
    /// entirely to the caller.
    /// </summary>
    public delegate void OnUpgradeFoodRestoreLevel();
    private OnUpgradeFoodRestoreLevel m_onUpgradeFoodRestoreLevel;
    public delegate void OnUpgradeFoodCarryLevel();
    private OnUpgradeFoodCarryLevel m_onUpgradeFoodCarryLevel;
    public delegate void OnBuyFood();
    private OnBuyFood m_onBuyFood;
    /// <summary>
    /// This is set in Setup, and every later handler reads levels and counts through it. Calling a
    /// handler before Setup dereferences null.
    /// </summary>
    private SaveTrunk m_saveTrunkRef;

    public UILabel m_desc;
    public UILabel m_restoreLevel;
    public UILabel m_carryLevel;
    public UILabel m_carryCount;
    public GameObject m_restoreLevelUpgradeObject;
    public GameObject m_carryLevelUpgradeObject;
    public GameObject m_buyObject;
    public UILabel m_restoreLevelUpgradeBtnText;
    public UILabel m_carryLevelUpgradeBtnText;
    public UILabel m_buyBtnText;
    public UILabel m_restoreLevelUpgradePrice;
    public UILabel m_carryLevelUpgradePrice;
    public UILabel m_buyPrice;

    public void Setup(SaveTrunk saveTrunk) {
        m_saveTrunkRef = saveTrunk;
        // All texts come from the General localized catalog in GameDef.UsingLanguage, so switching
        // language takes another Setup call.
        m_desc.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "FoodTrade_Desc");
        m_restoreLevel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Restore")
            + ": " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveTrunkRef.CombatItemLevel().ToString();
        m_carryLevel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Carry")
            + ": " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveTrunkRef.CombatItemCarryLevel().ToString();
        // Levels are 1-based while the GameDef tables are 0-based, hence the minus one. At carry
        // level 1, the cap is read from CombatItemCarryCount[0].
        m_carryCount.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Own")
            + ": " + m_saveTrunkRef.CombatItemCarryCount().ToString() + "/" + GameDef.CombatItemCarryCount[m_saveTrunkRef.CombatItemCarryLevel() - 1].ToString();
        m_restoreLevelUpgradeBtnText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "upgrade");
        m_carryLevelUpgradeBtnText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "upgrade");
        m_buyBtnText.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "trader_buy");

        // At or past the maximum level the upgrade button is hidden. Otherwise the fee for going
        // from level L to L+1 is read at index L-1. Setup never reactivates these objects, so once
        // hidden they stay hidden on later calls.
        if(m_saveTrunkRef.CombatItemLevel() >= GameDef.CombatItemRestoreLvMax) {
            m_restoreLevelUpgradeObject.SetActive(false);
        } else {
            m_restoreLevelUpgradePrice.text = GameDef.CombatItemUpgradeRestoreFee[m_saveTrunkRef.CombatItemLevel() - 1].ToString();
        }

        if(m_saveTrunkRef.CombatItemCarryLevel() >= GameDef.CombatItemCarryLvMax) {
            m_carryLevelUpgradeObject.SetActive(false);
        } else {
            m_carryLevelUpgradePrice.text = GameDef.CombatItemUpgradeCarryFee[m_saveTrunkRef.CombatItemCarryLevel() - 1].ToString();
        }

        // The buy button is shown only while the owned count is below the cap for the current
        // carry level. At the cap it is hidden, and Setup turns it back on once the count drops
        // below the cap.
        if(m_saveTrunkRef.CombatItemCarryCount() < GameDef.CombatItemCarryCount[m_saveTrunkRef.CombatItemCarryLevel() - 1]) {
            m_buyObject.SetActive(true);
        } else {
            m_buyObject.SetActive(false);
        }
        // The buy price depends on the save's highest character level, not on either food level.
        m_buyPrice.text = GameDef.CombatItemSellPrice(m_saveTrunkRef.HighestCharacterLevel()).ToString();
    }

    /// <summary>
    /// Each call replaces the callbacks from any earlier call. Passing null makes that action do
    /// nothing when confirmed.
    /// </summary>
    public void Show(OnUpgradeFoodRestoreLevel onUpgradeFoodRestoreLevel, OnUpgradeFoodCarryLevel onUpgradeFoodCarryLevel, OnBuyFood onBuyFood) {
        m_onUpgradeFoodRestoreLevel = onUpgradeFoodRestoreLevel;
        m_onUpgradeFoodCarryLevel = onUpgradeFoodCarryLevel;
        m_onBuyFood = onBuyFood;
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Instantiates an info dialog from the shared prefab as a child of this panel, at local z of
    /// -5. It is filled with the food's name, both levels, the description and the property text.
    /// If the prefab has no UISkillInfoDialog, the object still exists, but it is not filled and no
    /// sound plays.
    /// </summary>
    private void OnIconBtn() {   
        GameObject skillInfoDialogObj = GameObject.Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.SkillInfoDialogObjectName)) as GameObject;
        skillInfoDialogObj.transform.parent = transform;
        skillInfoDialogObj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
        UISkillInfoDialog skillInfo = skillInfoDialogObj.GetComponent<UISkillInfoDialog>();
        if(skillInfo != null) {
            string nameStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Name");
            nameStr += " | ";
            nameStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Restore")
                + ": " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveTrunkRef.CombatItemLevel().ToString();
            nameStr += " | ";
            nameStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Carry")
                + ": " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveTrunkRef.CombatItemCarryLevel().ToString();
            string descStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Desc");
            string detailStr = PropertyStrHelper.GetFoodPropertyStr(GameDef.UsingLanguage, m_saveTrunkRef.CombatItemLevel(), m_saveTrunkRef.CombatItemCarryLevel());
            // No callback is passed, so closing this dialog triggers nothing in this class.
            skillInfo.Show("sushiIcon", nameStr, descStr,
                detailStr, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close"), null);
            SoundSpecific tempSoundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(tempSoundSpecific.m_openWindowSE);
        }
    }

    /// <summary>
    /// Opens a confirm dialog that compares restore level L with L+1 and their restore texts, with
    /// the fee taken from index L-1. The button pressed is reported to UpgradeRestoreLevel.
    /// </summary>
    private void OnUpgradeRestoreLevelBtn() {
        GameObject upgradeConfirmDialogObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.UpgradeConfirmDialogObjectName)) as GameObject;
        upgradeConfirmDialogObj.transform.parent = transform;
        upgradeConfirmDialogObj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
        UIUpgradeConfirmDialog upgradeConfirmDialog = upgradeConfirmDialogObj.GetComponent<UIUpgradeConfirmDialog>();
        if(upgradeConfirmDialog != null) {
            string currentLevelStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Restore")
                + ": " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveTrunkRef.CombatItemLevel().ToString();
            string afterLevelStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Restore")
                + ": " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + (m_saveTrunkRef.CombatItemLevel() + 1).ToString();
            string currentRestoreStr = PropertyStrHelper.GetFoodPropertyRestoreStr(GameDef.UsingLanguage, m_saveTrunkRef.CombatItemLevel());
            string afterRestoreStr = PropertyStrHelper.GetFoodPropertyRestoreStr(GameDef.UsingLanguage, m_saveTrunkRef.CombatItemLevel() + 1);
            upgradeConfirmDialog.Show("00900000a", currentLevelStr,
                afterLevelStr, currentRestoreStr, afterRestoreStr, true,
                GameDef.CombatItemUpgradeRestoreFee[m_saveTrunkRef.CombatItemLevel() - 1],
                Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close"),
                Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "upgrade"), UpgradeRestoreLevel);
            SoundSpecific tempSoundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(tempSoundSpecific.m_openWindowSE);
        }
    }

    /// <summary>
    /// Only ButtonTypeRight counts as confirming, and the upgrade itself is left to the callback.
    /// Any other button only plays the close sound, and a confirm plays none.
    /// </summary>
    private void UpgradeRestoreLevel(UIUpgradeConfirmDialog.ButtonType btnType) {
        if(btnType == UIUpgradeConfirmDialog.ButtonType.ButtonTypeRight) {
            if(m_onUpgradeFoodRestoreLevel != null) {
                m_onUpgradeFoodRestoreLevel();
            }
        } else {
            SoundSpecific tempSoundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(tempSoundSpecific.m_closeWindowSE);
        }
    }

    /// <summary>
    /// Works like the restore upgrade, but uses carry levels, carry texts and the carry fee table,
    /// again indexed at level minus one.
    /// </summary>
    private void OnUpgradeCarryLevelBtn() {
        GameObject upgradeConfirmDialogObj = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + ResourcePath.UpgradeConfirmDialogObjectName)) as GameObject;
        upgradeConfirmDialogObj.transform.parent = transform;
        upgradeConfirmDialogObj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
        UIUpgradeConfirmDialog upgradeConfirmDialog = upgradeConfirmDialogObj.GetComponent<UIUpgradeConfirmDialog>();
        if(upgradeConfirmDialog != null) {
            string currentLevelStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Carry")
                + ": " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + m_saveTrunkRef.CombatItemCarryLevel().ToString();
            string afterLevelStr = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "Food_Carry")
                + ": " + Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "level") + (m_saveTrunkRef.CombatItemCarryLevel() + 1).ToString();
            string currentCarryStr = PropertyStrHelper.GetFoodPropertyCarryStr(GameDef.UsingLanguage, m_saveTrunkRef.CombatItemCarryLevel());
            string afterCarryStr = PropertyStrHelper.GetFoodPropertyCarryStr(GameDef.UsingLanguage, m_saveTrunkRef.CombatItemCarryLevel() + 1);
            upgradeConfirmDialog.Show("00900000a", currentLevelStr,
                afterLevelStr, currentCarryStr, afterCarryStr, true,
                GameDef.CombatItemUpgradeCarryFee[m_saveTrunkRef.CombatItemCarryLevel() - 1],
                Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "close"),
                Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "upgrade"), UpgradeCarryLevel);
            SoundSpecific tempSoundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(tempSoundSpecific.m_openWindowSE);
        }
    }

    /// <summary>
    /// Follows the same rule as UpgradeRestoreLevel, but calls the carry callback.
    /// </summary>
    private void UpgradeCarryLevel(UIUpgradeConfirmDialog.ButtonType btnType) {
        if(btnType == UIUpgradeConfirmDialog.ButtonType.ButtonTypeRight) {
            if(m_onUpgradeFoodCarryLevel != null) {
                m_onUpgradeFoodCarryLevel();
            }
        } else {
            SoundSpecific tempSoundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(tempSoundSpecific.m_closeWindowSE);
        }
    }

    /// <summary>
    /// This opens no dialog and plays no sound; the purchase goes straight to the callback stored
    /// by Show.
    /// </summary>
    private void OnBuyBtn() {
        if(m_onBuyFood != null) {
            m_onBuyFood();
        }
    }
}
