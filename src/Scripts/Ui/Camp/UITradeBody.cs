/*
 * Drives the camp trader screen. A buy, sell or food tab from UITradeTabs selects the mode, and a
 * weapon, armor or trinket tab from UIInvTabs selects which equipment list UIInventory shows.
 * Initialize stores the shop's three goods lists and the save trunk and wires the callbacks. Show
 * must follow it, because Show sets the close delegate and the cash display that purchases, sales
 * and upgrades update. Tapping an item opens an item dialog whose buttons buy, sell, or buy and
 * equip, each changing the save trunk and then redrawing the current list. The food tab's
 * callbacks spend cash on food items and on restore and carry upgrades.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITradeBody : MonoBehaviour
{
    /// <summary>
    /// Shop stock for each equipment kind. Initialize replaces these with the caller's own list
    /// objects, so items bought or given here are also removed from the caller's lists.
    /// </summary>
    List<Equipment> m_weaponGoodsList = new List<Equipment>();
    List<Equipment> m_armorGoodsList = new List<Equipment>();
    List<Equipment> m_trinketGoodsList = new List<Equipment>();
    
    /// <summary>
    /// Called by CallOnStorageCloseDelegate once the hide animation has had its 0.3 s.
    /// </summary>
    Camp.OnUICloseDelegate m_onUICloseDelegate;
    
    /// <summary>
    /// Save data fetched in Initialize. Every trade reads cash and storage from it and writes
    /// changes back through it.
    /// </summary>
    SaveTrunk m_playerSaveTrunk;
    
    public UIInventory m_uiInventory;
    
    public UIInvTabs m_invTabs;
    public UITradeTabs m_tradeTabs;
    
    public UIEquipmentUnit m_uiEquipmentUnit;
    
    public UIFoodTrade m_foodTrade;
    
    public UILabel m_weaponTabLabel;
    public UILabel m_armorTabLabel;
    public UILabel m_trinketTabLabel;
    public UILabel m_tradeTabBuyLabel;
    public UILabel m_tradeTabSellLabel;
    public UILabel m_tradeTabSushiLabel;
    
    public UILabel m_line;
    
    /// <summary>
    /// Stays false until EnableOperation runs 0.4 s after Show, and is set false again on close, so
    /// a swipe-right close is ignored during both animations.
    /// </summary>
    bool m_enableOperation;
    
    UICashDisplay m_cashDisplay;
    
    public UISwipeDetector m_swipeDector;
    
    /// <summary>
    /// The buy dialog that is currently open, kept so OnDisplayingCharacterChanged can update its
    /// equip button. CloseBuyItemDialog clears it.
    /// </summary>
    UIItemDialog m_showingBuyEquipmentDialog;
    
    /// <summary>
    /// Must run before Show. It caches the goods lists and the save, registers the tab, swipe and
    /// equipment-unit callbacks, and opens on the weapon goods with buy callbacks while the food
    /// panel is hidden.
    /// </summary>
    public void Initialize(List<Equipment> weaponGoodsList, List<Equipment> armorGoodsList, List<Equipment> trinketGoodsList)
    {
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);
        
		m_weaponTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "uitab_weapon");
		m_armorTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "uitab_armor");
		m_trinketTabLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "uitab_trinket");
		m_tradeTabBuyLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "trader_tab_buy");
		m_tradeTabSellLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "trader_tab_sell");
		m_tradeTabSushiLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "trader_tab_sushi");
        
        m_weaponGoodsList = weaponGoodsList;
        m_armorGoodsList = armorGoodsList;
        m_trinketGoodsList = trinketGoodsList;
        
        m_playerSaveTrunk = SLWiz.GetSave();

        m_invTabs.SetOnTabSwitchDelegate(InvTabSwitch);
        m_tradeTabs.SetOnTradeTabSwitchDelegate(TradeTabSwitch, GiveRandomEquip);
                
        // This is the same list TradeTabSwitch shows for the Buy tab with inventory tab 0.
        m_uiInventory.SetDisplayTradeEquipments(m_weaponGoodsList, ShowBuyEquipItemDialog);
        m_foodTrade.Setup(m_playerSaveTrunk);
                
        m_uiInventory.Show();
        m_invTabs.Show();        
        m_foodTrade.Hide();
        
        m_swipeDector.SetOnSwipeRightDelegate(OnCloseButton);
        
        // The equipment unit gets the full character list so that a buy dialog can compare an item
        // against whichever character it is displaying.
        m_uiEquipmentUnit.Setup(m_playerSaveTrunk.m_characterList, ShowCharacterEquipmentDialog, OnDisplayingCharacterChanged);
    }
    
    /// <summary>
    /// Invoke calls methods by name, so renaming EnableOperation or CheckTutorial would silently
    /// stop these delayed calls. Both run 0.4 s after the cover starts hiding.
    /// </summary>
    public void Show(Camp.OnUICloseDelegate onUICloseDelegate, UICashDisplay cashDisplay)
    {
        m_onUICloseDelegate = onUICloseDelegate;
        m_cashDisplay = cashDisplay;
        
        animation.Play("HideScrollCover");
        Invoke("EnableOperation", 0.4f);
        
        Invoke("CheckTutorial", 0.4f);
		
		// When Shipin is "0" or empty, the choujiang object on the trade tabs is deactivated,
		// which removes the route to GiveRandomEquip from that strip.
		if(PersistentManager<AriesGame>.Instance.Shipin.Equals("0") || 
           PersistentManager<AriesGame>.Instance.Shipin.Equals(string.Empty))
		{
			m_tradeTabs.choujiangObj.SetActive (false);
		}
    }
    
    /// <summary>
    /// UITradeTabs calls this on a tab change. Buy and Sell reuse the inventory panel, showing the
    /// list for the current inventory tab (0 weapon, 1 armor, 2 trinket). Food hides that panel and
    /// shows the food panel instead.
    /// </summary>
    void TradeTabSwitch(UITradeTabs.TabType tabType)    
    {
        SoundSpecific sfx = Hermes.GetSoundSpecific();            
        Ekho.PlaySound(sfx.m_tabPressSE);
        
        switch(tabType)
        {
        case UITradeTabs.TabType.Buy:            
            m_uiInventory.Show();
            m_invTabs.Show();
            
            switch(m_invTabs.CurrentTabIndex())
            {
            case 0:
                m_uiInventory.SetDisplayTradeEquipments(m_weaponGoodsList, ShowBuyEquipItemDialog);
                break;
            case 1:
                m_uiInventory.SetDisplayTradeEquipments(m_armorGoodsList, ShowBuyEquipItemDialog);
                break;
            case 2:
                m_uiInventory.SetDisplayTradeEquipments(m_trinketGoodsList, ShowBuyEquipItemDialog);
                break;
            }                                   
            m_foodTrade.Hide();
            break;
            
        // Sell lists are rebuilt from the save on each switch, so they reflect current storage.
        // Buy lists are the cached goods instead.
        case UITradeTabs.TabType.Sell:                        
            m_uiInventory.Show();
            m_invTabs.Show();
            
            switch(m_invTabs.CurrentTabIndex())
            {
            case 0:
                m_uiInventory.SetDisplayTradeEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Weapon), ShowSellEquipItemDialog);
                break;
            case 1:
                m_uiInventory.SetDisplayTradeEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Armor), ShowSellEquipItemDialog);
                break;
            case 2:
                m_uiInventory.SetDisplayTradeEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Trinket), ShowSellEquipItemDialog);
                break;
            }           
            m_foodTrade.Hide();
            break;
            
        case UITradeTabs.TabType.Food:            
            m_uiInventory.Hide();
            m_invTabs.Hide();            

            // The food panel is handed its three purchase and upgrade callbacks each time it is
            // shown.
            m_foodTrade.Show(UpgradeFoodRestoreLevel, UpgradeFoodCarryLevel, BuyFood);

            break;
        }
    }
    
    /// <summary>
    /// Mirror of TradeTabSwitch for the inventory strip: the current trade tab decides between shop
    /// goods and stored items. On the Food tab no inner case matches and nothing is redrawn.
    /// </summary>
    void InvTabSwitch(int index)
    {
        SoundSpecific sfx = Hermes.GetSoundSpecific();            
        Ekho.PlaySound(sfx.m_tabPressSE);
        
        switch(index)
        {
        case 0:
        	switch(m_tradeTabs.CurrentTabType())
            {
        	case UITradeTabs.TabType.Buy:
        		m_uiInventory.SetDisplayTradeEquipments(m_weaponGoodsList, ShowBuyEquipItemDialog);
            	break;
        	case UITradeTabs.TabType.Sell:
        		m_uiInventory.SetDisplayTradeEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Weapon), ShowSellEquipItemDialog);
            	break;
        	}
            break;
        case 1:            	
        	switch(m_tradeTabs.CurrentTabType())
            {
        	case UITradeTabs.TabType.Buy:
        		m_uiInventory.SetDisplayTradeEquipments(m_armorGoodsList, ShowBuyEquipItemDialog);
            	break;
        	case UITradeTabs.TabType.Sell:
        		m_uiInventory.SetDisplayTradeEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Armor), ShowSellEquipItemDialog);
            	break;
        	}
            break;
        case 2:
            switch(m_tradeTabs.CurrentTabType())
            {
        	case UITradeTabs.TabType.Buy:
        		m_uiInventory.SetDisplayTradeEquipments(m_trinketGoodsList, ShowBuyEquipItemDialog);
            	break;
        	case UITradeTabs.TabType.Sell:
        		m_uiInventory.SetDisplayTradeEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Trinket), ShowSellEquipItemDialog);
            	break;
        	}
            break;
        }                
    }
    
    /// <summary>
    /// The close delegate fires 0.3 s after the cover animation starts.
    /// </summary>
    public void Hide()
    {
        animation.Play("ShowScrollCover");
        Invoke("CallOnStorageCloseDelegate", 0.3f);                    
    }
    
    /// <summary>
    /// Also enables the inventory tabs, which Show does not do directly.
    /// </summary>
    void EnableOperation()
    {        
        m_invTabs.SetEnable(true);
        m_enableOperation = true;
    }
    
    void CheckTutorial()
    {
        TutoHelper.CheckAndRunTutorial(39);
    }
    
    void DisableOperation()
    {
        m_enableOperation = false;
    }
    
    /// <summary>
    /// Bound to swipe-right. Disabling first means a second swipe during the 0.3 s close delay
    /// cannot start another Hide or call the delegate twice.
    /// </summary>
    void OnCloseButton()
    {
        if(m_enableOperation)
        {
            SoundSpecific sfx = Hermes.GetSoundSpecific();                        
            Ekho.PlaySound(sfx.m_closeButtonPressSE);
            
            DisableOperation();
            Hide();
        }
    }
    
    void CallOnStorageCloseDelegate()
    {
        if(m_onUICloseDelegate != null)
        {
            m_onUICloseDelegate();
        }        
    }
    
    /// <summary>
    /// Spawns a new dialog from resources as a child at x 78. Its labelled button calls SellItem,
    /// and closing the dialog plays the close sound.
    /// </summary>
    void ShowSellEquipItemDialog(Equipment eq)
    {
        GameObject go = (GameObject) Instantiate(Resources.Load(ResourcePath.ItemDialogTomeObject));
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(78.0f, 0.0f, -5.0f);
        
        UIItemDialog itemDialog = go.GetComponent<UIItemDialog>();
        if(itemDialog != null)
        {
            itemDialog.ShowEquipment(eq, SellItem, OnCloseSellItemDialog, 
				Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "trader_sell"),
				true, false);
            
            SoundSpecific sfx = Hermes.GetSoundSpecific();            
            Ekho.PlaySound(sfx.m_openTomeSE);
        }
    }
    
    void OnCloseSellItemDialog()
    {
        SoundSpecific sfx = Hermes.GetSoundSpecific();            
        Ekho.PlaySound(sfx.m_closeTomeSE);
    }

    /// <summary>
    /// Credits the item's sell value, deletes it from storage by its save index, then rebuilds the
    /// current inventory tab's sell list from the save. Always returns true.
    /// </summary>
    bool SellItem(Equipment eq)
    {
        m_playerSaveTrunk.AddCash(eq.SellValue());        
        m_playerSaveTrunk.DeleteEquipmentFromStorage(eq.m_indexInSave);
        
        switch(m_invTabs.CurrentTabIndex())
        {
        case 0:
            m_uiInventory.SetDisplayTradeEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Weapon), ShowSellEquipItemDialog);
            break;
        case 1:
            m_uiInventory.SetDisplayTradeEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Armor), ShowSellEquipItemDialog);
            break;
        case 2:
            m_uiInventory.SetDisplayTradeEquipments(m_playerSaveTrunk.ExtractEQListFrom(Equipment.EquipmentType.Trinket), ShowSellEquipItemDialog);
            break;
        }
                
        // The cash display is given the new total after each cash change.
        m_cashDisplay.SetDisplayValue(m_playerSaveTrunk.Cash());
        
        SoundSpecific sfx = Hermes.GetSoundSpecific();            
        Ekho.PlaySound(sfx.m_purchaseSuccessSE);
        
        return true;
    }
    
    /// <summary>
    /// Opens a buy dialog with two actions, BuyItem and BuyAndEquipItem. The buy-and-equip text
    /// passed in depends on whether the displayed character can equip eq. While the dialog is open,
    /// the trade tabs are hidden and the equipment unit shows eq for comparison; CloseBuyItemDialog
    /// reverses both.
    /// </summary>
    void ShowBuyEquipItemDialog(Equipment eq)
    {
        GameObject go = (GameObject) Instantiate(Resources.Load(ResourcePath.ItemDialogTomeObject));
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(78.0f, 0.0f, -5.0f);
        
        m_showingBuyEquipmentDialog = go.GetComponent<UIItemDialog>();
        if(m_showingBuyEquipmentDialog != null)
        {
            m_showingBuyEquipmentDialog.ShowEquipment(eq, BuyItem, BuyAndEquipItem, CloseBuyItemDialog, 
				                                      Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "trader_buy"), 
                                                      (m_uiEquipmentUnit.DisplayingCharacter().IsLegalToEquip(eq)? 
                                                       Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "trader_buy_equip") : string.Empty), 
                                                      true, true);
            
			m_showingBuyEquipmentDialog.SetFunctionButton1DisplayText(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "trader_buy_equip"));

            SoundSpecific sfx = Hermes.GetSoundSpecific();            
            Ekho.PlaySound(sfx.m_openTomeSE);
        }
        
        m_tradeTabs.Hide();
        m_uiEquipmentUnit.SetComparingEquipment(eq);
        m_uiEquipmentUnit.Show();
    }
    
    /// <summary>
    /// Closes the dialog first, so it closes on both success and failure. On success the item gets
    /// a new storage slot whose index is written to eq.m_indexInSave, which BuyAndEquipItem needs
    /// later. It then leaves its goods list and the buy list is redrawn. Example: with cash 500 and
    /// BuyValue 300, the item is stored and cash becomes 200. With cash 200, a warning sound and a
    /// not-enough-cash notice follow and the method returns false.
    /// </summary>
    bool BuyItem(Equipment eq)
    {
        CloseBuyItemDialog();
        
        if(m_playerSaveTrunk.Cash() >= eq.BuyValue())
        {
            eq.m_indexInSave = m_playerSaveTrunk.AddEquipmentToStorage(eq.EqID(), eq.AdditionID());
            m_playerSaveTrunk.SubCash(eq.BuyValue());
            
            switch(eq.m_eqType)
            {            
            case Equipment.EquipmentType.Weapon:
                m_weaponGoodsList.Remove(eq);
                break;
            case Equipment.EquipmentType.Armor:
                m_armorGoodsList.Remove(eq);
                break;
            case Equipment.EquipmentType.Trinket:
                m_trinketGoodsList.Remove(eq);
                break;
            }
            
            switch(m_invTabs.CurrentTabIndex())
            {
            case 0:
                m_uiInventory.SetDisplayTradeEquipments(m_weaponGoodsList, ShowBuyEquipItemDialog);
                break;
            case 1:
                m_uiInventory.SetDisplayTradeEquipments(m_armorGoodsList, ShowBuyEquipItemDialog);
                break;
            case 2:
                m_uiInventory.SetDisplayTradeEquipments(m_trinketGoodsList, ShowBuyEquipItemDialog);
                break;
            }
            
            m_cashDisplay.SetDisplayValue(m_playerSaveTrunk.Cash());
            
            SoundSpecific sfx = Hermes.GetSoundSpecific();            
            Ekho.PlaySound(sfx.m_purchaseSuccessSE);
            
            return true;
        }
        else
        {
            SoundSpecific sfx = Hermes.GetSoundSpecific();            
            Ekho.PlaySound(sfx.m_WarnSE);
            
            Notify.Show("notify_not_enough_cash", false);

            return false;
        }     
    }
    
    /// <summary>
    /// Buys through BuyItem first, so cash is spent before legality is checked; if the displayed
    /// character cannot equip the item, it stays in storage and the method returns false. Otherwise
    /// any item worn in that slot goes back to storage. The bought item is then equipped and
    /// removed from storage by the index BuyItem recorded.
    /// </summary>
    bool BuyAndEquipItem(Equipment eq)
    {
        if(BuyItem(eq))
        {                        
            SoundSpecific sfx = Hermes.GetSoundSpecific();            
            
            if(m_uiEquipmentUnit.DisplayingCharacter().IsLegalToEquip(eq))
            {
                Ekho.PlaySound(sfx.m_equipSE);
                
                if(m_uiEquipmentUnit.DisplayingCharacter().IsEquipping(eq.m_eqType))
                {
                    m_playerSaveTrunk.AddEquipmentToStorage(m_uiEquipmentUnit.DisplayingCharacter().EquipmentID(eq.m_eqType), 
                                                            m_uiEquipmentUnit.DisplayingCharacter().EquipmentAdditionID(eq.m_eqType));
                    m_uiEquipmentUnit.DisplayingCharacter().RemoveEquipment(eq.m_eqType);
                }
                m_uiEquipmentUnit.DisplayingCharacter().SetEquipment(eq);
                m_playerSaveTrunk.DeleteEquipmentFromStorage(eq.m_indexInSave);
                
                m_uiEquipmentUnit.UnSetComparingEquipment();
                // Re-running Setup redraws the character's equipment after the swap.
                m_uiEquipmentUnit.Setup(m_playerSaveTrunk.m_characterList, ShowCharacterEquipmentDialog, OnDisplayingCharacterChanged);                

                return true;
            }
            else
            {
                Ekho.PlaySound(sfx.m_WarnSE);
                return false;
            }
            
        }
        else
        {
            return false;
        }        
    }
    
    /// <summary>
    /// UITradeTabs reaches this after the choujiang call reports "true". Random.Range with an int
    /// upper bound of 3 picks a kind from 0 to 2, and the loop retries while that kind's list is
    /// empty. The chosen item is stored without any cash change, removed from its goods list, and
    /// the buy list is redrawn.
    /// </summary>
    void GiveRandomEquip()
    {
        bool isEquipNull = true;
        int randomListIndex = 0;
        
        Equipment eqRandom = null;
        
        do
        {
            randomListIndex = Random.Range(0, 3);
            
            Debug.Log("--------------GiveRandomEquip");
            
            // Stops the loop when all three lists are empty; eqRandom then stays null and nothing
            // is given. No case could clear the flag otherwise, so the loop would never end.
            if(m_weaponGoodsList.Count == 0 && m_armorGoodsList.Count == 0 && m_trinketGoodsList.Count == 0)
            {
                isEquipNull = false;
            }
            
            switch(randomListIndex)
            {
            case 0:
                if(m_weaponGoodsList.Count > 0)
                {
                    eqRandom = m_weaponGoodsList[Random.Range(0, m_weaponGoodsList.Count)];
                    
                    isEquipNull = false;
                }              
                break;
            case 1:
                if(m_armorGoodsList.Count > 0)
                {
                    eqRandom = m_armorGoodsList[Random.Range(0, m_armorGoodsList.Count)];
                
                    isEquipNull = false;
                }
                break;
            case 2:
                if(m_trinketGoodsList.Count > 0)
                {
                    eqRandom = m_trinketGoodsList[Random.Range(0, m_trinketGoodsList.Count)];
                
                    isEquipNull = false;
                }
                break;
            }
        }
        while(isEquipNull);
               
        if(eqRandom != null)
        {
            eqRandom.m_indexInSave = m_playerSaveTrunk.AddEquipmentToStorage(eqRandom.EqID(), eqRandom.AdditionID());         
            switch(eqRandom.m_eqType)
            {            
            case Equipment.EquipmentType.Weapon:
                m_weaponGoodsList.Remove(eqRandom);
                break;
            case Equipment.EquipmentType.Armor:
                m_armorGoodsList.Remove(eqRandom);
                break;
            case Equipment.EquipmentType.Trinket:
                m_trinketGoodsList.Remove(eqRandom);
                break;
            }
            
            switch(m_invTabs.CurrentTabIndex())
            {
            case 0:
                m_uiInventory.SetDisplayTradeEquipments(m_weaponGoodsList, ShowBuyEquipItemDialog);
                break;
            case 1:
                m_uiInventory.SetDisplayTradeEquipments(m_armorGoodsList, ShowBuyEquipItemDialog);
                break;
            case 2:
                m_uiInventory.SetDisplayTradeEquipments(m_trinketGoodsList, ShowBuyEquipItemDialog);
                break;
            }
        }                
    }
    
    /// <summary>
    /// Undoes the setup done by ShowBuyEquipItemDialog. It is also the first step of BuyItem.
    /// </summary>
    void CloseBuyItemDialog()
    {
        m_tradeTabs.Show();
        
        m_uiEquipmentUnit.UnSetComparingEquipment();
        m_uiEquipmentUnit.Hide();
        
        m_showingBuyEquipmentDialog = null;
        
        SoundSpecific sfx = Hermes.GetSoundSpecific();            
        Ekho.PlaySound(sfx.m_closeTomeSE);
    }

	/// <summary>
	/// The fee table is indexed by the current level minus one: at level 1 the fee is
	/// CombatItemUpgradeRestoreFee[0]. With enough cash but the level already at
	/// CombatItemRestoreLvMax, nothing happens and no notice is shown. After an upgrade the level
	/// is saved and the cash display and food panel are refreshed.
	/// </summary>
	void UpgradeFoodRestoreLevel()
	{
		if(m_playerSaveTrunk.Cash() >= GameDef.CombatItemUpgradeRestoreFee[m_playerSaveTrunk.CombatItemLevel() - 1])
       	{
       	    if(m_playerSaveTrunk.CombatItemLevel() < GameDef.CombatItemRestoreLvMax)
       	    {
    	        m_playerSaveTrunk.SubCash(GameDef.CombatItemUpgradeRestoreFee[m_playerSaveTrunk.CombatItemLevel() - 1]);
    	        m_playerSaveTrunk.m_combatItemLevel++;
    	        m_playerSaveTrunk.SaveCombatItemLevel();
    	        
    	        m_cashDisplay.SetDisplayValue(m_playerSaveTrunk.Cash());
        
          	    m_foodTrade.Setup(m_playerSaveTrunk);
	            
                SoundSpecific sfx = Hermes.GetSoundSpecific();            
                Ekho.PlaySound(sfx.m_upgradeSuccessSE);
                
                Notify.Show("notify_upgraded", false);
			}
        }
        else
        {
            SoundSpecific sfx = Hermes.GetSoundSpecific();            
            Ekho.PlaySound(sfx.m_WarnSE);
            
            Notify.Show("notify_not_enough_cash", false);
        }
	}
	
	/// <summary>
	/// Same flow as the restore upgrade, but for carry level, using CombatItemUpgradeCarryFee and
	/// CombatItemCarryLvMax. The carry level selects the cap that BuyFood checks against.
	/// </summary>
	void UpgradeFoodCarryLevel()
	{
		if(m_playerSaveTrunk.Cash() >= GameDef.CombatItemUpgradeCarryFee[m_playerSaveTrunk.CombatItemCarryLevel() - 1])
       	{
       	    if(m_playerSaveTrunk.CombatItemCarryLevel() < GameDef.CombatItemCarryLvMax)
       	    {
    	        m_playerSaveTrunk.SubCash(GameDef.CombatItemUpgradeCarryFee[m_playerSaveTrunk.CombatItemCarryLevel() - 1]);
    	        m_playerSaveTrunk.m_combatItemCarryLevel++;
    	        m_playerSaveTrunk.SaveCombatItemCarryLevel();
    	        
    	        m_cashDisplay.SetDisplayValue(m_playerSaveTrunk.Cash());
        
          	    m_foodTrade.Setup(m_playerSaveTrunk);
	            
                SoundSpecific sfx = Hermes.GetSoundSpecific();            
                Ekho.PlaySound(sfx.m_upgradeSuccessSE);
                
                Notify.Show("notify_upgraded", false);
			}
        }
        else
        {
            SoundSpecific sfx = Hermes.GetSoundSpecific();            
            Ekho.PlaySound(sfx.m_WarnSE);
            
            Notify.Show("notify_not_enough_cash", false);
        }
	}
	
	/// <summary>
	/// The price depends on the highest character level in the save. The cap is
	/// CombatItemCarryCount[carry level − 1]; for example, carry level 2 reads index 1. Once the
	/// carried count reaches the cap, the purchase is skipped silently with no charge.
	/// </summary>
	void BuyFood()
	{
		if(m_playerSaveTrunk.Cash() >= GameDef.CombatItemSellPrice(m_playerSaveTrunk.HighestCharacterLevel()))
       	{       	    
       	    if(m_playerSaveTrunk.m_combatItemCarryCount < GameDef.CombatItemCarryCount[m_playerSaveTrunk.CombatItemCarryLevel() - 1])
       	    {
    	        m_playerSaveTrunk.SubCash(GameDef.CombatItemSellPrice(m_playerSaveTrunk.HighestCharacterLevel()));
    	        m_playerSaveTrunk.m_combatItemCarryCount++;
    	        m_playerSaveTrunk.SaveCombatItemCarryCount();
    	        
    	        m_cashDisplay.SetDisplayValue(m_playerSaveTrunk.Cash());
        
          	    m_foodTrade.Setup(m_playerSaveTrunk);
	            
                SoundSpecific sfx = Hermes.GetSoundSpecific();            
                Ekho.PlaySound(sfx.m_purchaseSuccessSE);
            }            
        }
        else
        {
            SoundSpecific sfx = Hermes.GetSoundSpecific();            
            Ekho.PlaySound(sfx.m_WarnSE);
            
            Notify.Show("notify_not_enough_cash", false);
        }
	}
        
    /// <summary>
    /// Opens a dialog for an item the displayed character wears, with no action callback and an
    /// empty label. It is placed at x −78.5, the opposite side from the trade dialogs at x 78.
    /// </summary>
    void ShowCharacterEquipmentDialog(Equipment eq)
    {
        GameObject go = (GameObject) Instantiate(Resources.Load(ResourcePath.ItemDialogTomeObject));
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(-78.5f, 0.0f, -6.0f);
        
        UIItemDialog itemDialog = go.GetComponent<UIItemDialog>();
        if(itemDialog != null)
        {
            itemDialog.ShowEquipment(eq, null, OnCharacterEquipmentDialogClose, string.Empty, false, true);
            
            SoundSpecific sfx = Hermes.GetSoundSpecific();            
            Ekho.PlaySound(sfx.m_openTomeSE);
        }
    }
    
    void OnCharacterEquipmentDialogClose()
    {
        SoundSpecific sfx = Hermes.GetSoundSpecific();            
        Ekho.PlaySound(sfx.m_closeTomeSE);
    }
    
    /// <summary>
    /// Runs when the equipment unit switches character. It re-checks whether the new character can
    /// equip the open buy dialog's item and sets the buy-and-equip button's active state to match.
    /// </summary>
    void OnDisplayingCharacterChanged()
    {
        if(m_showingBuyEquipmentDialog != null)
        {
            m_showingBuyEquipmentDialog.SetFunctionButton1Active(m_uiEquipmentUnit.DisplayingCharacter().IsLegalToEquip(m_showingBuyEquipmentDialog.DisplayingEquipment()));
        }
        
        SoundSpecific sfx = Hermes.GetSoundSpecific();
        Ekho.PlaySound(sfx.m_tabPressSE);
    }
}
