// The camp's menus, opened the way Camp opens them and driven by the messages their buttons send.
using System.Linq;
using UnityEngine;
using Xunit;

public partial class MenuTests : GameTest
{
    // The camp of a player past the tutorials, once it is ready for taps.
    protected static Camp OpenCamp()
    {
        SaveTrunk save = SLWiz.GetSave();
        for (int i = 0; i < save.m_tutorialFlags.Length; i++) save.m_tutorialFlags[i] = true;
        // The flags are written out, not only set in memory, so every scene that reads the save
        // sees them.
        save.SaveTutorialProgress();
        Open("Camp");
        Camp camp = Find<Camp>();
        // Waits up to ten seconds until the camp has CheckAchievement040 pending on Invoke, which
        // the tests take as the camp being ready for taps.
        Assert.True(RunUntil(() => camp.IsInvoking("CheckAchievement040"), 10f));
        return camp;
    }

    // Opens the menu of the NPC and waits until its body takes taps.
    protected static T OpenMenu<T>(Camp camp, NPCData.ActType act) where T : Component
    {
        camp.OpenUI(act);
        // Two seconds for the menu to open; Find returns null if no T appeared.
        Run(2f);
        return Find<T>();
    }

    protected static void Tap(Component button, string message)
    {
        // Unity's SendMessage calls the named method on the scripts of the button's GameObject,
        // the way the UI's buttons reach their handlers.
        button.SendMessage(message);
    }

    // Taps a button of the dialog showing now, and lets it close.
    protected static void TapDialog<T>(string message) where T : Component
    {
        // Only the first T that Find returns gets the message; half a second lets it close.
        Find<T>().SendMessage(message);
        Run(0.5f);
    }

    protected static string Text(string id)
    {
        // General strings in the save's current language, so checks follow the language in use.
        return Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, id);
    }

    protected static bool Notified(string id)
    {
        // Notices reach the log with a [Notify] prefix before their localized text.
        return Logged("[Notify] " + Text(id));
    }

    protected static string Sprites(UIInventory inventory)
    {
        // Empty grids show the Empty sprite and are left out; for example grids 0100401, Empty,
        // Empty give 0100401.
        return string.Join(",", inventory.m_grids.Select(g => g.m_equipmentIcon.spriteName).Where(s => s != "Empty"));
    }

    // The save as the next start reads it.
    protected static SaveTrunk Reloaded()
    {
        // Clearing the cache makes GetSave read from storage, so only what was written survives.
        SLWiz.ClearCache();
        return SLWiz.GetSave();
    }

    [Fact]
    public void Formation_UpgradeUnlockPlaceAndTactics_SaveKeepsThem()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.AddCash(2000);
        // 001 is added outside the formation, with -1 as the position and order values that are
        // checked at the end.
        save.AddCharacter("001", 0, -1, -1, 0);
        Camp camp = OpenCamp();
        UIFormationBody body = OpenMenu<UIFormationBody>(camp, NPCData.ActType.Formation);
        UIFormationArrangement arrangement = body.m_formationArrangement;
        // At the start, node 5 holds the first character, tagged manual.
        Assert.Equal("1 - " + Text("manual"), arrangement.m_nodes[5].m_tagText.text);

        Tap(arrangement, "OnUpgradeBtn");
        TapDialog<UIUpgradeConfirmDialog>("OnRightButton");
        // The upgrade raises the formation level to 2.
        Assert.Equal(2, save.m_formationLevel);
        Assert.EndsWith("Lv2", arrangement.m_levelLabel.text);

        Tap(arrangement, "OnSwitchFormationBtn");
        Run(1f);
        UIFormationBrick brick = body.m_formationSelector.m_bricks[1];
        // The first press on a locked brick asks to unlock it; the right button pays.
        Tap(brick, "OnPress");
        TapDialog<SelectDialog>("OnRightButton");
        Tap(brick, "OnPress");
        // A second press selects the formation, and the arrangement comes back with node 5 empty.
        Run(1f);
        Assert.True(arrangement.gameObject.activeSelf);
        Assert.Equal("", arrangement.m_nodes[5].m_tagText.text);

        Tap(arrangement.m_nodes[2], "OnNodePress");
        // One right arrow shows 001 in the unit selector.
        Tap(arrangement.m_unitSelector, "OnRightArrow");
        Assert.Equal(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, GameDef.UsingLanguage, "001_name"), arrangement.m_unitSelector.m_characterName.text);
        Tap(arrangement.m_unitSelector, "OnSelectBtn");
        // The middle button picks semi-auto for 001 at node 2.
        TapDialog<SelectDialog>("OnMidButton");
        Assert.Equal("1 - " + Text("semiAuto"), arrangement.m_nodes[2].m_tagText.text);
        Tap(arrangement.m_nodes[0], "OnNodePress");
        Tap(arrangement.m_unitSelector, "OnSelectBtn");
        // Node 0 takes the selector's first character, and the left button picks manual.
        TapDialog<SelectDialog>("OnLeftButton");
        Tap(arrangement.m_nodes[2], "OnNodePress");
        // Pressing a filled node removes its unit, so node 2 is empty again.
        Assert.Equal("", arrangement.m_nodes[2].m_tagText.text);
        Assert.Equal("1 - " + Text("manual"), arrangement.m_nodes[0].m_tagText.text);

        // Press at x 0, move to x 10, then release: a swipe to the right closes the menu.
        Input.Press(body.m_swipeDector.collider, Vector3.zero);   // a swipe to the right closes the menu
        Run(0.1f);
        Input.Press(body.m_swipeDector.collider, new Vector3(10f, 0f, 0f));
        Run(0.1f);
        Input.Release();
        Run(2f);
        Assert.Null(Find<UIFormationBody>());
        // 2000 - 500 = 1500 was paid for the upgrade and the unlock together.
        Assert.Equal("500", camp.m_cashDisplay.m_cashLabel.text);
        save = Reloaded();
        Assert.Equal(500, save.Cash());
        Assert.Equal(2, save.m_formationLevel);
        Assert.Equal(1, save.m_usingFormationType);
        Assert.True(save.m_formationTypeEnable[1]);
        SaveCharacter ryu = save.GetSaveCharacter("002"), kit = save.GetSaveCharacter("001");
        // The first character is at position 0, order 0, manual; 001 was taken off, so its
        // position is -1.
        Assert.Equal(new[] { 0, 0, (int)UnitDefine.UnitTacticType.Manual }, new[] { ryu.m_arenaFormationPos, ryu.m_arenaPartyOrder, ryu.m_tactics });
        Assert.Equal(-1, kit.m_arenaFormationPos);
    }

    [Fact]
    public void Formation_TeamFullAndAtLeastOneNotices()
    {
        SaveTrunk save = SLWiz.GetSave();
        // With the first character, three are in the formation, which fills it at level 1.
        save.AddCharacter("001", 0, 0, 1, 0);
        save.AddCharacter("004", 0, 1, 2, 0);
        Camp camp = OpenCamp();
        UIFormationBody body = OpenMenu<UIFormationBody>(camp, NPCData.ActType.Formation);
        UIFormationArrangement arrangement = body.m_formationArrangement;

        Tap(arrangement.m_nodes[2], "OnNodePress");
        // An empty node with a full team gives a notice, and the selector stays closed.
        Assert.True(Notified("notify_team_full"));
        Assert.False(arrangement.m_unitSelector.gameObject.activeSelf);

        // Nodes 0, 1 and 5 hold the three, so pressing them empties the formation.
        foreach (int node in new[] { 0, 1, 5 }) Tap(arrangement.m_nodes[node], "OnNodePress");
        Assert.Equal(0, save.MemberCountInFormation());
        Tap(body, "OnCloseButton");
        Run(2f);
        Assert.True(Notified("notify_at_least_one_character"));
        // Closing with no one in the formation is refused, and the menu stays open.
        Assert.NotNull(Find<UIFormationBody>());
    }

    [Fact]
    public void Formation_TacticsOfferedAreThoseWithRoomLeft()
    {
        SaveTrunk save = SLWiz.GetSave();   // Ryu already fights manual: level 1 has room for one manual, one semi-auto
        save.AddCharacter("001", 0, -1, -1, 0);
        save.AddCharacter("004", 0, -1, -1, 0);
        Camp camp = OpenCamp();
        UIFormationArrangement arrangement = OpenMenu<UIFormationBody>(camp, NPCData.ActType.Formation).m_formationArrangement;

        Tap(arrangement.m_nodes[0], "OnNodePress");
        Tap(arrangement.m_unitSelector, "OnSelectBtn");
        SelectDialog dialog = Find<SelectDialog>();
        // The middle (manual) button is hidden because the one manual place is taken.
        Assert.False(dialog.m_midBtn.activeSelf);
        Assert.Equal(new[] { Text("semiAuto"), Text("auto") }, new[] { dialog.m_leftButtonText.text, dialog.m_rightButtonText.text });
        TapDialog<SelectDialog>("OnLeftButton");

        Tap(arrangement.m_nodes[1], "OnNodePress");
        Tap(arrangement.m_unitSelector, "OnSelectBtn");
        Assert.Null(Find<SelectDialog>());
        // Node 1 with no room left for manual or semi-auto gets auto without a dialog; the stored
        // tactic values are 1 for 001 and 0 for 004.
        Assert.Equal(new[] { 1, 0 }, new[] { save.GetSaveCharacter("001").m_tactics, save.GetSaveCharacter("004").m_tactics });
        Assert.Equal("3 - " + Text("auto"), arrangement.m_nodes[1].m_tagText.text);
    }

    [Fact]
    public void Formation_NotEnoughCashRefusesUpgradeAndUnlock()
    {
        Camp camp = OpenCamp();
        UIFormationBody body = OpenMenu<UIFormationBody>(camp, NPCData.ActType.Formation);
        SaveTrunk save = SLWiz.GetSave();

        Tap(body.m_formationArrangement, "OnUpgradeBtn");
        TapDialog<UIUpgradeConfirmDialog>("OnRightButton");
        // With no cash the upgrade is refused and the level stays 1.
        Assert.Equal(1, save.m_formationLevel);
        Assert.True(Notified("notify_not_enough_cash"));

        Tap(body.m_formationArrangement, "OnSwitchFormationBtn");
        Run(1f);
        Tap(body.m_formationSelector.m_bricks[1], "OnPress");
        TapDialog<SelectDialog>("OnRightButton");
        Assert.False(save.m_formationTypeEnable[1]);
        // The unlock is refused too, and no success notice is logged.
        Assert.False(Logged("[Notify] " + Text("notify_unlock_success")));
    }

    [Fact]
    public void Formation_UnlockTheLastOneAndReopenTheSelector()
    {
        SaveTrunk save = SLWiz.GetSave();   // main line done, eleven formations open: the selector pages on to the last
        // Chapter 8 and eleven open formations; cash exactly matches the twelfth's fee, index 11.
        save.m_chapterProgress = 8;
        for (int i = 0; i < 11; i++) save.m_formationTypeEnable[i] = true;
        save.AddCash(GameDef.FormationUnlockFee[11]);
        Camp camp = OpenCamp();
        UIFormationBody body = OpenMenu<UIFormationBody>(camp, NPCData.ActType.Formation);
        UIFormationSelector selector = body.m_formationSelector;
        Tap(body.m_formationArrangement, "OnSwitchFormationBtn");
        Run(1f);
        // The right arrow shows because more formations than fit on one page are open.
        Assert.True(selector.m_rightArrowBtn.activeSelf);
        Tap(selector, "OnRightArrow");

        // After one page, brick 3 holds formation type 11.
        UIFormationBrick last = selector.m_bricks[3];
        Tap(last, "OnPress");
        TapDialog<SelectDialog>("OnRightButton");
        Assert.True(Notified("notify_unlock_success"));
        // Once unlocked, a second press selects it.
        Tap(last, "OnPress");
        Run(1f);
        Tap(body.m_formationArrangement, "OnSwitchFormationBtn");
        Run(1f);
        // After the selector reopens, brick 3 is still type 11 and shows as selected.
        Assert.Equal(11, last.m_formationType);
        Assert.True(last.m_selectToggle.gameObject.activeSelf);
        Assert.True(Reloaded().m_formationTypeEnable[11]);
    }

    [Fact]
    public void Buddies_BrowseLevelExpStatsWithEquipmentBioAndRating()
    {
        // Kit, half way to level 2, with a bracer whose addition raises health by 3
        SLWiz.GetSave().AddCharacter("001", 50, 1, 1, -1, -1, 0, "0100501", "01121001", "", "", "", "");
        Camp camp = OpenCamp();
        UIBuddyCollectionBody body = OpenMenu<UIBuddyCollectionBody>(camp, NPCData.ActType.BuddyCollection);
        UIBuddyInfo info = body.m_buddyInfo;
        // The first character is shown first, with 140 health.
        Assert.Equal(Text("hp") + ": 140", info.m_hp.text);

        Tap(body.m_buddySelector, "OnRightArrow");
        Assert.Equal("001", body.m_buddySelector.m_displayingCharacterName.spriteName);
        Assert.Equal("Lv1", info.m_expBar.m_lvText.text);
        // Experience 50 fills half of the bar to level 2.
        Assert.Equal(0.5f, info.m_expBar.m_bar.scale.x, 3);
        // 113 includes the 3 health from the bracer's addition.
        Assert.Equal(Text("hp") + ": 113", info.m_hp.text);
        Assert.Equal(new Weapon(Hermes.GetWeaponData("0100501"), Hermes.GetWeaponAdditionData("01121001")).LocalizedName(GameDef.UsingLanguage), info.m_weaponName.text);

        Tap(body.m_buddyTabs, "OnTabButton2");
        Assert.Equal(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Unit, GameDef.UsingLanguage, "001_bio"), body.m_buddyBio.m_bioText.text);
        // The bio tab hides the info panel.
        Assert.False(info.gameObject.activeSelf);

        Tap(body.m_buddyTabs, "OnTabButton3");
        // The rating bars grow over time, so they are read after 1.5 seconds.
        Run(1.5f);
        Assert.Equal(new[] { 1f, 2f / 7f, 0f, 0f, 0f }, body.m_buddyAspect.m_rattingBars.Select(b => b.m_bar.scale.x).ToArray());

        Tap(body.m_buddySelector, "OnLeftArrow");
        // Left arrow from 001 wraps back to 002.
        Assert.Equal("002", body.m_buddySelector.m_displayingCharacterName.spriteName);
    }

    [Fact]
    public void Skills_InfoUpgradeAfterConfirmAndResetForItsFee()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.m_characterList[0].m_experience = (int)GameDef.RequireTotalExpForLevel(3);   // level 4: one skill point to spend
        save.m_characterList[0].Save();
        // 1000 cash covers the reset fee checked below.
        save.AddCash(1000);
        Camp camp = OpenCamp();
        UIBuddyCollectionBody body = OpenMenu<UIBuddyCollectionBody>(camp, NPCData.ActType.BuddyCollection);
        Tap(body.m_buddyTabs, "OnTabButton1");
        UIBuddySkill skill = body.m_buddySkill;
        Assert.True(skill.m_techUpgradeBtnObj.activeSelf);
        // With a skill point, upgrade shows; with nothing spent, reset is hidden.
        Assert.False(skill.m_resetObj.activeSelf);

        Tap(skill, "OnShowTechInfo");
        UISkillInfoDialog info = Find<UISkillInfoDialog>();
        Assert.StartsWith(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, "00900201_name") + " | ", info.m_lvText.text);
        // The cool down comes from the skill's level-1 data.
        Assert.Contains(Text("cool_down") + ": " + Hermes.GetSkillLevelData("00900201", 1).m_coolDownTime, info.m_propertyText.text);
        TapDialog<UISkillInfoDialog>("OnCloseButton");

        Tap(skill, "OnUpgradeTechBtn");
        Assert.Equal(Text("level") + "2", Find<UIUpgradeConfirmDialog>().m_dstText.text);
        TapDialog<UIUpgradeConfirmDialog>("OnRightButton");
        Assert.Equal(2, save.m_characterList[0].m_skillALevel);
        // The only point is spent, so upgrade hides and the reset fee shows as 400.
        Assert.False(skill.m_techUpgradeBtnObj.activeSelf);
        Assert.Equal("400", skill.m_resetValue.text);

        Tap(skill, "OnResetSkillBtn");
        TapDialog<SelectDialog>("OnRightButton");
        // 1000 - 400 = 600 after the reset, and the point is free again.
        Assert.Equal("600", camp.m_cashDisplay.m_cashLabel.text);
        Assert.True(skill.m_techUpgradeBtnObj.activeSelf);
        save = Reloaded();
        Assert.Equal(600, save.Cash());
        // The reload shows the reset cash and skill level were written.
        Assert.Equal(1, save.m_characterList[0].m_skillALevel);
    }

    [Fact]
    public void Skills_InfoShowsTheNumbersTheSkillCastsWith()
    {
        SLWiz.GetSave().AddCharacter("009", 0, -1, -1, 0);
        Camp camp = OpenCamp();
        UIBuddyCollectionBody body = OpenMenu<UIBuddyCollectionBody>(camp, NPCData.ActType.BuddyCollection);
        Tap(body.m_buddyTabs, "OnTabButton1");
        // One right arrow reaches 009.
        Tap(body.m_buddySelector, "OnRightArrow");
        Tap(body.m_buddySkill, "OnShowSpellInfo");
        // the skill's actions read its numbers at its level - 1 (Unit: new Skill(id, level - 1, ...))
        string rate = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, "effectRate") + ": " + Hermes.GetSkillSpecific().s00900902_effectRate[0];
        // The dialog shows the skill's effect rate from index 0 of its table.
        Assert.Contains(rate, Find<UISkillInfoDialog>().m_propertyText.text);
    }

    [Fact]
    public void Skills_RefusedWhenCashOrSkillPointsShort()
    {
        SaveTrunk save = SLWiz.GetSave();
        SaveCharacter ryu = save.m_characterList[0];
        ryu.m_experience = (int)GameDef.RequireTotalExpForLevel(3);
        // Level 4 gives one point, and skill A already used it.
        ryu.m_skillALevel = 2;   // no skill point left
        ryu.Save();
        Camp camp = OpenCamp();
        UIBuddyCollectionBody body = OpenMenu<UIBuddyCollectionBody>(camp, NPCData.ActType.BuddyCollection);
        Tap(body.m_buddyTabs, "OnTabButton1");
        UIBuddySkill skill = body.m_buddySkill;

        Assert.False(skill.m_spellUpgradeBtnObj.activeSelf);
        Tap(skill, "OnUpgradeSpellBtn");
        TapDialog<UIUpgradeConfirmDialog>("OnRightButton");
        // The upgrade button is hidden, and a forced tap still leaves skill B at 1.
        Assert.Equal(1, ryu.m_skillBLevel);

        Tap(skill, "OnResetSkillBtn");
        TapDialog<SelectDialog>("OnRightButton");
        Assert.True(Notified("notify_not_enough_cash"));
        Assert.Equal(2, ryu.m_skillALevel);
        // With no cash the reset is refused, and skill A and the cash are unchanged.
        Assert.Equal(0, save.Cash());
    }

    [Fact]
    public void Storage_ListByTabCompareEquipAndUnequip_SaveKeepsIt()
    {
        SaveTrunk save = SLWiz.GetSave();
        // Level 5 lets the first character wear the added gloves.
        save.m_characterList[0].m_experience = (int)GameDef.RequireTotalExpForLevel(4);   // level 5
        save.m_characterList[0].Save();
        save.AddEquipmentToStorage("0100402", string.Empty);
        Camp camp = OpenCamp();
        UIStorageBody body = OpenMenu<UIStorageBody>(camp, NPCData.ActType.Storage);
        UIEquipmentUnit unit = body.m_uiEquipmentUnit;
        Assert.Equal("0100402", Sprites(body.m_uiInventory));
        Assert.Equal("0100401", unit.m_weaponGrid.m_equipmentIcon.spriteName);

        Tap(body.m_uiInventory.m_grids[0], "OnGridBtn");
        // The stat text shows a gain in [005C00] markup with a plus for the item under the cursor.
        Assert.Contains("[005C00]+", unit.m_stats.m_atk.text);
        Assert.Equal(Text("equipment_equip"), Find<UIItemDialog>().m_functionButtonText.text);
        TapDialog<UIItemDialog>("OnFunctionButton");
        Assert.Equal("0100402", save.m_characterList[0].WeaponID());
        // Equipping swaps the items: the old weapon goes back to storage.
        Assert.Equal("0100401", Sprites(body.m_uiInventory));
        Assert.DoesNotContain("[005C00]", unit.m_stats.m_atk.text);

        Tap(body.m_invTabs, "OnTabButton1");
        // Tab 1 lists another kind of item.
        Assert.Equal("0100101", Sprites(body.m_uiInventory));

        Tap(unit.m_weaponGrid, "OnGridBtn");
        Assert.Equal(Text("equipment_unequip"), Find<UIItemDialog>().m_functionButtonText.text);
        TapDialog<UIItemDialog>("OnFunctionButton");
        // Unequipping leaves the weapon grid showing Empty.
        Assert.Equal("Empty", unit.m_weaponGrid.m_equipmentIcon.spriteName);

        Tap(body, "OnCloseButton");
        Run(2f);
        save = Reloaded();
        Assert.Equal("", save.m_characterList[0].WeaponID());
        // After closing and reloading, no weapon is worn and all three items are in storage,
        // sorted by ID.
        Assert.Equal(new[] { "0100101", "0100401", "0100402" }, save.m_storage.Select(e => e.m_equipmentID).OrderBy(id => id).ToArray());
    }

    [Fact]
    public void Storage_RefusesWhatTheCharacterCannotWear()
    {
        SaveTrunk save = SLWiz.GetSave();
        save.AddEquipmentToStorage("0100402", string.Empty);   // gloves for level 5
        save.AddEquipmentToStorage("0100502", "01121001");   // bracers: not Ryu's kind, Kit's
        save.AddEquipmentToStorage("0100902", "01131101");
        // English is set so that item names can be compared as text below.
        save.SetUsingLanguage(GameDef.Language.en);
        save.AddCharacter("001", 0, -1, -1, 0);
        Camp camp = OpenCamp();
        UIStorageBody body = OpenMenu<UIStorageBody>(camp, NPCData.ActType.Storage);
        UIInvGrid[] grids = body.m_uiInventory.m_grids;
        // This tab lists the gloves and the bracers; the third item is on another tab.
        Assert.Equal("0100402,0100502", Sprites(body.m_uiInventory));
        Assert.NotEqual(Color.white, grids[0].m_gridSprite.color);
        // Items the character cannot wear are tinted.
        Assert.NotEqual(Color.white, grids[1].m_gridSprite.color);

        string shownName = null;
        foreach (UIInvGrid grid in grids.Take(2))
        {
            Tap(grid, "OnGridBtn");
            // The last dialog is taken, since one closing earlier may still exist.
            UIItemDialog dialog = Object.FindObjectsOfType<UIItemDialog>().Last();
            shownName = dialog.m_nameText.text;
            Assert.False(dialog.m_functionButton.activeSelf);
            // The function button is hidden, and calling EquipItem directly also refuses.
            Assert.False(body.EquipItem(dialog.DisplayingEquipment()));
            Tap(dialog, "OnCloseButton");
            Run(0.5f);
        }
        // The name left is the second grid's, the bracers with their addition.
        Assert.Equal("Keen Copper Bracers", shownName);
        Assert.Equal("0100401", save.m_characterList[0].WeaponID());
        // The three added items plus the one the fresh save holds; nothing was equipped.
        Assert.Equal(4, save.m_storage.Count);
        Tap(body.m_invTabs, "OnTabButton2");
        Tap(grids[0], "OnGridBtn");
        Assert.Equal("Lucky Copper Ring", Object.FindObjectsOfType<UIItemDialog>().Last().m_nameText.text);
        TapDialog<UIItemDialog>("OnCloseButton");

        Tap(body.m_uiEquipmentUnit, "OnRightArrow");
        // After switching to the next character, the second grid is no longer tinted.
        Assert.Equal(Color.white, grids[1].m_gridSprite.color);
    }
}
