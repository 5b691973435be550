// Shared by the tests: each test starts a fresh player (the stand-in engine), an empty save in a fresh folder,
// the game's caches cleared, and the host's scenes and prefabs registered as the program joins them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        // Every step here resets state kept in statics or on disk, which would otherwise carry
        // over from one test to the next.
        PlayerLoop.Reset();
        Debug.Quiet = true;
        Debug.History.Clear();
        // Each test gets a folder of its own, so no test reads another's save. Dispose removes it.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        PlayerPrefs.DeleteAll();
        SLWiz.ClearCache();
        Hermes.ClearCache();
        DropLootHelper.ClearCache();
        CrossSceneVars.SelectChapter = -1;
        Scenes.Register();
    }

    public void Dispose()
    {
        // The delete is recursive, and the check covers a test that never wrote a file.
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>Opens a scene the way the host does (the editor's Play button).</summary>
    protected static void Open(string scene)
    {
        PlayerLoop.LoadScene(scene, false);
    }

    protected static void Run(float seconds)
    {
        PlayerLoop.Run(seconds);
    }

    protected static bool RunUntil(Func<bool> condition, float seconds)
    {
        return PlayerLoop.RunUntil(condition, seconds);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static bool Logged(string text)
    {
        return Debug.History.Exists(line => line.Contains(text));
    }
}
