// The game's scenes as the stand-in engine builds them: each scene's objects, blank trees plus only what a
// blank tree cannot stand for.
using UnityEngine;

public static class Scenes
{
    public const string Boot = "Boot";

    public static void Register()
    {
    }
}
