// What the game's prefabs hold beyond a blank tree (DESIGN.md): the length of the arrays the code indexes.
// Each area registers its prefabs in its own file (Prefabs.Camp.cs, Prefabs.Menus.cs, Prefabs.Play.cs).
using UnityEngine;

public static partial class Prefabs
{
    public static void Register()
    {
        RegisterCamp();
        RegisterMenus();
        RegisterPlay();
    }

    static partial void RegisterCamp();
    static partial void RegisterMenus();
    static partial void RegisterPlay();
}
