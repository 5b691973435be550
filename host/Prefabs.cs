// What the game's prefabs hold beyond a blank tree (DESIGN.md): the length of the arrays the code indexes.
using UnityEngine;

public static class Prefabs
{
    public static void Register()
    {
    }
}
