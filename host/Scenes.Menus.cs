// What the camp's menus hold in the Camp scene beyond a blank tree: the camp's one cash display, which each
// menu that spends or earns cash sets (a blank tree would give each its own), and the souvenir offer that
// waits hidden until the trader is visited.
using UnityEngine;

public static partial class Scenes
{
    static partial void SetupCampMenus(Camp camp)
    {
        camp.m_formation.m_cashDisplay = camp.m_cashDisplay;
        camp.m_buddyCollection.m_cashDisplay = camp.m_cashDisplay;
        camp.m_trade.m_cashDisplay = camp.m_cashDisplay;
        camp.m_shop.m_cashDisplay = camp.m_cashDisplay;
        camp.m_bulletinBoard.m_cashDisplay = camp.m_cashDisplay;
        camp.m_souvenirPush.gameObject.SetActive(false);
    }
}
