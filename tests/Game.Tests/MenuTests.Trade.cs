// The trader, the shop, the bulletin board and the cash display.
using System.Linq;
using Com.Misatix;
using UnityEngine;
using Xunit;

public partial class MenuTests
{
    // The trader, after the souvenir offer that shows before it is closed.
    static UITradeBody OpenTrade(Camp camp)
    {
        // Opening the Merchant act first shows the souvenir offer; closing it leads on to the
        // trader.
        camp.OpenUI(NPCData.ActType.Merchant);
        // SendMessage matches the handler name exactly, hence the lower-case name.
        Tap(camp.m_souvenirPush, "oncloseclick");
        // Two seconds let the trader's body open before it is looked up.
        Run(2f);
        return Find<UITradeBody>();
    }

    [Fact]
    public void Trade_BuyAndSellEquipment_RandomTradeStaysClosed()
    {
        SaveTrunk save = SLWiz.GetSave();
        // Cash is added before the camp opens, so the camp's display starts at 1000.
        save.AddCash(1000);
        Camp camp = OpenCamp();
        UITradeBody body = OpenTrade(camp);
        // Three goods for a fresh save, listed by icon name in grid order.
        Assert.Equal("0100401,0100501,0100601", Sprites(body.m_uiInventory));
        // The random trade tab stays hidden for this save.
        Assert.False(body.m_tradeTabs.choujiangObj.activeSelf);

        Tap(body.m_uiInventory.m_grids[0], "OnGridBtn");
        Equipment goods = Find<UIItemDialog>().DisplayingEquipment();
        // The dialog shows the buy price, and the equipment unit comes up beside it.
        Assert.Equal(goods.BuyValue().ToString(), Find<UIItemDialog>().m_priceText.text);
        Assert.True(body.m_uiEquipmentUnit.gameObject.activeSelf);
        TapDialog<UIItemDialog>("OnFunctionButton");
        // Buying takes BuyValue from the 1000 and puts the item at the end of storage.
        Assert.Equal(1000 - goods.BuyValue(), save.Cash());
        Assert.Equal(save.Cash().ToString(), camp.m_cashDisplay.m_cashLabel.text);
        Assert.Equal("0100501,0100601", Sprites(body.m_uiInventory));
        Assert.Equal("0100401", save.m_storage.Last().m_equipmentID);

        Tap(body.m_tradeTabs, "OnTabButton1");
        // Tab 1 is the selling side, and only the item just bought is listed there.
        Assert.Equal("0100401", Sprites(body.m_uiInventory));
        Tap(body.m_uiInventory.m_grids[0], "OnGridBtn");
        Assert.Equal(goods.SellValue().ToString(), Find<UIItemDialog>().m_priceText.text);
        TapDialog<UIItemDialog>("OnFunctionButton");
        // Cash after the round trip is 1000 - BuyValue + SellValue.
        Assert.Equal(1000 - goods.BuyValue() + goods.SellValue(), save.Cash());
        Assert.Equal(save.Cash().ToString(), camp.m_cashDisplay.m_cashLabel.text);
        Assert.Equal("", Sprites(body.m_uiInventory));

        Tap(body.m_tradeTabs, "OnChoujiang");
        // The random trade asks the host to show a video; the request is recorded with the answer
        // not watched, so nothing is given.
        Assert.Equal("showShipin choujiang: not watched", PersistentManager<AriesGame>.Instance.Requests.Last());
        // Storage holds one item again, the bought one having been sold.
        Assert.Single(save.m_storage);
        // The reloaded save has the same cash, so both trades were written.
        Assert.Equal(1000 - goods.BuyValue() + goods.SellValue(), Reloaded().Cash());
    }

    [Fact]
    public void Trade_GoodsFollowTheHighestLevel()
    {
        SaveTrunk save = SLWiz.GetSave();
        // Level 10 is RequireTotalExpForLevel(9); Save writes the character before the camp reads
        // it.
        save.m_characterList[0].m_experience = (int)GameDef.RequireTotalExpForLevel(9);   // level 10
        save.m_characterList[0].Save();
        Camp camp = OpenCamp();
        UITradeBody body = OpenTrade(camp);
        Tap(body.m_invTabs, "OnTabButton2");
        // At level 10 tab 2 lists these nine goods.
        Assert.Equal("0100701,0100702,0100703,0100801,0100802,0100803,0100901,0100902,0100903", Sprites(body.m_uiInventory));
    }

    [Fact]
    public void Trade_FoodUpgradeRestoreAndCarryThenBuy()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.AddCash(1000);
        Camp camp = OpenCamp();
        UITradeBody body = OpenTrade(camp);
        Tap(body.m_tradeTabs, "OnTabButton2");
        UIFoodTrade food = body.m_foodTrade;
        Assert.True(food.gameObject.activeSelf);
        Assert.False(food.m_buyObject.activeSelf);   // carrying all 8 it may

        Tap(food, "OnIconBtn");
        // Restore 30% and carry 8 are the food's starting values.
        Assert.Equal(Text("Food_Restore") + ": 30%\n" + Text("Food_Carry") + ": 8", Find<UISkillInfoDialog>().m_propertyText.text);
        TapDialog<UISkillInfoDialog>("OnCloseButton");

        Tap(food, "OnUpgradeRestoreLevelBtn");
        // The restore upgrade costs 300.
        Assert.Equal("300", Find<UIUpgradeConfirmDialog>().m_feeText.text);
        TapDialog<UIUpgradeConfirmDialog>("OnRightButton");
        Tap(food, "OnUpgradeCarryLevelBtn");
        TapDialog<UIUpgradeConfirmDialog>("OnRightButton");
        // After the carry upgrade the limit is 10, so buying becomes possible.
        Assert.Equal(Text("Own") + ": 8/10", food.m_carryCount.text);
        Assert.True(food.m_buyObject.activeSelf);
        Assert.Equal("10", food.m_buyPrice.text);

        Tap(food, "OnBuyBtn");
        Assert.Equal(Text("Own") + ": 9/10", food.m_carryCount.text);
        // 1000 - 300 (restore) - 300 (carry) - 10 (one food) = 390, so the carry upgrade also cost
        // 300.
        Assert.Equal("390", camp.m_cashDisplay.m_cashLabel.text);
        save = Reloaded();
        // Reloaded save: restore level 2, carry level 2, nine carried, 390 cash.
        Assert.Equal(new[] { 2, 2, 9, 390 }, new[] { save.m_combatItemLevel, save.m_combatItemCarryLevel, save.m_combatItemCarryCount, save.Cash() });
    }

    [Fact]
    public void Trade_RefusedWhenCashShort()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_combatItemCarryLevel = 2;   // room for two more foods
        Camp camp = OpenCamp();
        UITradeBody body = OpenTrade(camp);

        Tap(body.m_uiInventory.m_grids[0], "OnGridBtn");
        // Pressing the dialog's second function button with no cash is refused.
        TapDialog<UIItemDialog>("OnFunctionButton1");
        Assert.True(Notified("notify_not_enough_cash"));
        Assert.Equal("0100401,0100501,0100601", Sprites(body.m_uiInventory));
        Assert.Equal("0100401", save.m_characterList[0].WeaponID());
        // Nothing changed: the goods, the first character's weapon and the single storage item are
        // as before.
        Assert.Single(save.m_storage);

        Tap(body.m_tradeTabs, "OnTabButton2");
        Tap(body.m_foodTrade, "OnUpgradeRestoreLevelBtn");
        TapDialog<UIUpgradeConfirmDialog>("OnRightButton");
        Tap(body.m_foodTrade, "OnBuyBtn");
        // With no cash the restore upgrade and the food purchase are both refused: level 1, eight
        // carried, cash 0.
        Assert.Equal(new[] { 1, 8, 0 }, new[] { save.m_combatItemLevel, save.m_combatItemCarryCount, save.Cash() });
        Assert.False(Notified("notify_upgraded"));
    }

    [Fact]
    public void Shop_ListsPackages_UnpaidSouvenirOfferLeadsToTheTrader()
    {
        Camp camp = OpenCamp();
        // The shop is opened by tapping its button's collider, not through an NPC act.
        Input.Tap(Find<ShopButton>().collider);
        Run(2f);
        UIShopBody body = Find<UIShopBody>();
        Assert.True(body.pro_doubleEXp.enabled);
        // With the double experience package not bought, its button is enabled and the cover is
        // hidden.
        Assert.False(body.blackmesh.activeSelf);
        Tap(body, "OnCloseButton");
        Run(2f);
        Assert.Null(Find<UIShopBody>());

        camp.OpenUI(NPCData.ActType.Merchant);
        Assert.True(camp.m_souvenirPush.gameObject.activeSelf);
        Tap(camp.m_souvenirPush, "buySouvenirPush");
        // The purchase request is recorded as unpaid, yet the offer is closed.
        Assert.Equal("buy product_SouvenireqPackage: unpaid", PersistentManager<AriesGame>.Instance.Requests.Last());
        Assert.False(camp.m_souvenirPush.gameObject.activeSelf);
        Run(2f);
        // After the offer closes, the trader still opens.
        Assert.NotNull(Find<UITradeBody>());
    }

    [Fact]
    public void Shop_BoughtPackageIsShownTaken()
    {
        // The package is marked bought in PlayerPrefs before the camp opens.
        PlayerPrefs.SetInt("DoubleEXPPackage", 1);
        Camp camp = OpenCamp();
        // The shop is shown directly, with the camp's end-of-action callback.
        camp.m_shop.Show(camp.OnNPCActionEnd);
        Run(2f);
        UIShopBody body = Find<UIShopBody>();
        Assert.False(body.pro_doubleEXp.enabled);
        // A bought package is shown with its button disabled and the cover shown.
        Assert.True(body.blackmesh.activeSelf);
    }

    [Fact]
    public void BulletinBoard_EarnedAndNot_RewardClaimedOnce()
    {
        SaveTrunk save = SLWiz.GetSave();
        // Achievement 0 earned and not rewarded, 1 earned and rewarded, 2 neither.
        save.m_earnedAchievement[0] = save.m_earnedAchievement[1] = save.m_rewardedAchievement[1] = true;
        save.SaveEarnedAchievement();
        save.SaveRewardedAchievement();
        save.m_chapterProgress = 1;   // the board stands in the camp
        save.m_sectionProgress = 3;
        save.SaveNormalProgress();
        Camp camp = OpenCamp();
        // The sign shows because achievement 0 still has a reward to claim.
        Assert.True(camp.m_rewardsSign.activeSelf);
        UIBulletinBoardBody body = OpenMenu<UIBulletinBoardBody>(camp, NPCData.ActType.BulletinBoard);
        UIBulletinBoardAchievementGrid[] grids = body.m_achievement.m_achievenemtGrids;
        // Icon name plus ! where the reward mark shows: only achievement 0 has one.
        Assert.Equal(new[] { "000!", "001", "002a" }, grids.Take(3).Select(g => g.m_icon.spriteName + (g.m_rewardIcon.gameObject.activeSelf ? "!" : "")).ToArray());

        int reward = AchievementHelper.GetReward(0);
        Tap(grids[0], "OnBtn");
        Assert.True(Find<UIAchievementDialog>().m_subBodyObject.activeSelf);
        Assert.Equal(reward.ToString(), Find<UIAchievementDialog>().m_rewardAmountTextMesh.text);
        TapDialog<UIAchievementDialog>("OnGetRewardButton");
        // Cash started at 0, so the label equals the reward.
        Assert.Equal(reward.ToString(), camp.m_cashDisplay.m_cashLabel.text);
        Assert.False(camp.m_rewardsSign.activeSelf);
        // With no reward left, the camp's sign and the grid's mark are both hidden.
        Assert.False(grids[0].m_rewardIcon.gameObject.activeSelf);

        Tap(grids[0], "OnBtn");
        Assert.False(Find<UIAchievementDialog>().m_subBodyObject.activeSelf);
        // A second claim is not offered; pressing the button anyway adds nothing, as the reload
        // shows.
        TapDialog<UIAchievementDialog>("OnGetRewardButton");
        save = Reloaded();
        Assert.Equal(reward, save.Cash());
        Assert.True(save.m_rewardedAchievement[0]);
    }

    [Fact]
    public void BulletinBoard_ArchiveListsViewedPlotsAndReplaysOne()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_chapterProgress = 1;
        save.m_sectionProgress = 2;
        // Chapter 1, section 2 is written so the camp reads it when it opens.
        save.SaveNormalProgress();
        Camp camp = OpenCamp();
        UIBulletinBoardBody body = OpenMenu<UIBulletinBoardBody>(camp, NPCData.ActType.BulletinBoard);
        // Tab 1 shows the archive and hides the achievements.
        Tap(body.m_tabs, "OnTabButton1");
        UIBulletinBoardArchive archive = body.m_archive;
        Assert.False(body.m_achievement.gameObject.activeSelf);
        // the plots of 0-1, 0-2 and 1-1; not 1-2's ("The Chanting"), which comes next
        Assert.Equal(new[] { "The Road Out", "Wolves at Dusk", "A Healer Joins", "Into the Woods", "--" }, archive.m_items.Select(i => i.m_label.text));

        Tap(archive.m_items[0], "OnClicked");
        Assert.NotNull(Find<PlotDialogue>());
        Assert.False(archive.gameObject.activeSelf);
        // While a plot replays, the archive and the cash display are hidden.
        Assert.False(camp.m_cashDisplay.gameObject.activeSelf);
        // Taps continue on each frame until the dialogue is gone, for up to 60 seconds.
        Assert.True(RunUntil(() => { PlotDialogue plot = Find<PlotDialogue>(); if (plot != null) Tap(plot, "OnContinueButton"); return plot == null; }, 60f));
        Assert.True(archive.gameObject.activeSelf);
        // Both come back once the replay ends.
        Assert.True(camp.m_cashDisplay.gameObject.activeSelf);
    }
}
