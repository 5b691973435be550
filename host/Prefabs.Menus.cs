// What the camp menus' prefabs hold beyond a blank tree: the length of the arrays the code indexes (a node
// knows its place), and the parts that start hidden until their menu shows them.
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>
    /// Each RegisterPrefab call pairs a resource path with a lambda that edits that prefab's asset:
    /// it looks up the body component and fills in the arrays and hidden parts below.
    /// </summary>
    static partial void RegisterMenus()
    {
        Resources.RegisterPrefab(ResourcePath.TeamFormationBodyObject, asset =>
        {
            UIFormationBody body = asset.GetComponent<UIFormationBody>();
            UIFormationArrangement arrangement = body.m_formationArrangement;
            // One node per place of a formation type, so the count is FormationSlots[0].Length,
            // which is 12; Children names them Node0 to Node11.
            arrangement.m_nodes = Scenes.Children<UIFormationNode>(arrangement.gameObject, "Node", GameDef.FormationSlots[0].Length);
            // Each node keeps its own array index (0 to 11), so it matches its entry in
            // GameDef.FormationSlots.
            for (int i = 0; i < arrangement.m_nodes.Length; i++) arrangement.m_nodes[i].m_nodeIndex = i;
            arrangement.m_unitSelector.gameObject.SetActive(false);
            body.m_formationSelector.m_bricks = Scenes.Children<UIFormationBrick>(body.m_formationSelector.gameObject, "Brick", 8);
        });
        Resources.RegisterPrefab(ResourcePath.StorageBodyObject, asset =>
        {
            UIStorageBody body = asset.GetComponent<UIStorageBody>();
            // The storage and trade bodies share Inventory, so both get the same 12 grids and 3
            // tabs.
            Inventory(body.m_uiInventory, body.m_invTabs);
        });
        Resources.RegisterPrefab(ResourcePath.TradeBodyObject, asset =>
        {
            UITradeBody body = asset.GetComponent<UITradeBody>();
            Inventory(body.m_uiInventory, body.m_invTabs);
            // The trade body has its own three tab frames, TabFrame0 to TabFrame2, besides the
            // inventory tabs.
            body.m_tradeTabs.m_tabFrames = Scenes.Objects(body.m_tradeTabs.gameObject, "TabFrame", 3);
            body.m_uiEquipmentUnit.gameObject.SetActive(false);
        });
        Resources.RegisterPrefab(ResourcePath.ShopBodyObject, asset => asset.GetComponent<UIShopBody>().blackmesh.SetActive(false));
        Resources.RegisterPrefab(ResourcePath.BuddyCollectionBodyObject, asset =>
        {
            UIBuddyCollectionBody body = asset.GetComponent<UIBuddyCollectionBody>();
            body.m_buddyTabs.m_tabSprites = Scenes.Children<tk2dSprite>(body.m_buddyTabs.gameObject, "Tab", 4);
            body.m_buddyAspect.m_rattingBars = Scenes.Children<UIBuddyRatingBar>(body.m_buddyAspect.gameObject, "RatingBar", 5);
            body.m_buddySkill.gameObject.SetActive(false);
            body.m_buddyBio.gameObject.SetActive(false);
            body.m_buddyAspect.gameObject.SetActive(false);
        });
        Resources.RegisterPrefab(ResourcePath.BulletinBoardBodyObject, asset =>
        {
            // The grid count below is AchievementCount / 3 in integer division, so any remainder
            // is dropped: 20 achievements would give 6 grids.
            UIBulletinBoardBody body = asset.GetComponent<UIBulletinBoardBody>();
            // three pages of the achievements
            body.m_achievement.m_achievenemtGrids = Scenes.Children<UIBulletinBoardAchievementGrid>(body.m_achievement.gameObject, "Grid", AchievementHelper.AchievementCount / 3);
            body.m_archive.m_items = Scenes.Children<UIBulletinBoardArchiveItem>(body.m_archive.gameObject, "Item", 5);
            body.m_tabs.m_tabSprites = Scenes.Children<tk2dSprite>(body.m_tabs.gameObject, "Tab", 2);
        });
    }

    // The equipment grids, a page at a time, and the weapon / armor / trinket tabs.
    static void Inventory(UIInventory inventory, UIInvTabs tabs)
    {
        // Children appends the index to each name, so these are Grid0 to Grid11 under the
        // inventory, and Tab0 to Tab2 under the tabs.
        inventory.m_grids = Scenes.Children<UIInvGrid>(inventory.gameObject, "Grid", 12);
        tabs.m_tabSprites = Scenes.Children<tk2dSprite>(tabs.gameObject, "Tab", 3);
    }
}
