// The level's prefabs beyond a blank tree: each coin prefab's value (the art's coins are worth 1, 5, 10, 50), the
// team list's eyes that blink now and then (TeamEye/<unit>), and each tutorial prefab's script (Tutorial<num>)
// with its continue button sending "Pressed" to it.
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterPlay()
    {
        for (int i = 0; i < ResourcePath.LootCoinObjectNames.Length; i++)
        {
            int value = DropLootHelper.CoinValue[i];
            Resources.RegisterPrefab(ResourcePath.LootCoinPath + ResourcePath.LootCoinObjectNames[i], asset => asset.GetComponent<Coin>().m_value = value);
        }
        for (int i = 1; i <= 12; i++)
        {
            Resources.RegisterPrefab(ResourcePath.EyeObjectPath + i.ToString("000"), asset => asset.GetComponent<TeamEyeRandomPlay>());
        }
        foreach (System.Type type in typeof(TutorialInterface).Assembly.GetTypes())
        {
            if (type.IsSubclassOf(typeof(TutorialInterface)))
            {
                Resources.RegisterPrefab(ResourcePath.TutorialObject + type.Name.Substring("Tutorial".Length), asset =>
                {
                    TutorialInterface tutorial = (TutorialInterface)asset.GetComponent(type);
                    tk2dButton button = tutorial.m_continueBtn.GetComponent<tk2dButton>();
                    button.targetObject = asset;
                    button.messageName = "Pressed";
                });
            }
        }
    }
}
