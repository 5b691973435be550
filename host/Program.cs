// The start: does the Unity player's part and no more. Sets the persistent-data folder, registers the game's
// scenes with the stand-in engine, opens one, runs that much game time and prints the log.
//   dotnet run --project host -- [scene] [seconds]    (no scene: the boot scene, as the built game starts)
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = 30f;
        string scene = null;
        foreach (string arg in args)
        {
            float value;
            if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) seconds = value;
            else scene = arg;
        }
        Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_SAVE_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AriesGame");
        Debug.Log("[Host] save folder " + Application.persistentDataPath);

        Scenes.Register();
        if (scene == null) scene = Scenes.Boot;
        if (!Application.CanStreamedLevelBeLoaded(scene))
        {
            Debug.Log("[Host] scene '" + scene + "' is not in the build; nothing to run");
            return 0;
        }
        GameObject player = new GameObject("HostPlayer");
        player.AddComponent<HostPlayer>();
        UnityEngine.Object.DontDestroyOnLoad(player);
        PlayerLoop.LoadScene(scene, false);
        PlayerLoop.Run(seconds);
        Debug.Log("[Host] ran " + Time.realtimeSinceStartup.ToString("F1", CultureInfo.InvariantCulture) + " s, now in scene " + Application.loadedLevelName);
        return 0;
    }
}
