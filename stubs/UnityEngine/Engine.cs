// Stand-in for Unity's static services: Time, Debug, Application (scenes through PlayerLoop), Screen, Input
// (nothing is pressed unless a caller touches a collider), Physics (a ray hits only the touched collider),
// Resources (data files as TextAssets, blank placeholders for art), PlayerPrefs (kept in memory, saved to a file
// under persistentDataPath), RenderSettings, and the attributes the game's scripts carry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return PlayerLoop.FrameCount; } }

        internal static void Advance(float dt)
        {
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = 0; deltaTime = 0; realtimeSinceStartup = 0; timeScale = 1f; }
    }

    public static class Debug
    {
        /// <summary>Every line printed, for tests that look at what the game reported.</summary>
        public static readonly List<string> History = new List<string>();
        public static bool Quiet;

        static void Write(string level, object message)
        {
            string line = string.Format(CultureInfo.InvariantCulture, "[{0,8:F2}] {1}{2}", Time.realtimeSinceStartup, level, message);
            History.Add(line);
            if (!Quiet) System.Console.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }


    public static class Application
    {
        static string s_persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");

        /// <summary>The folder the save file goes to; the host sets it.</summary>
        public static string persistentDataPath { get { return s_persistentDataPath; } set { s_persistentDataPath = value; PlayerPrefs.Forget(); } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string loadedLevelName { get; internal set; } = string.Empty;
        /// <summary>Every URL the game asked to open (nothing is opened here).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static void LoadLevel(string name) { PlayerLoop.QueueLoad(name, false); }
        public static void LoadLevelAdditive(string name) { PlayerLoop.QueueLoad(name, true); }
        public static bool CanStreamedLevelBeLoaded(string name) { return PlayerLoop.HasScene(name); }
        public static void Quit() { Debug.Log("[Application] Quit"); PlayerLoop.QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("[Application] OpenURL " + url); OpenedURLs.Add(url); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width { get; } = 960;
        public static int height { get; } = 640;
        public static int sleepTimeout { get; set; }
    }

    public enum KeyCode { Escape }

    /// <summary>No keyboard or touch. The mouse button is pressed only when a caller touches a collider (not Unity
    /// members: Press, Release, Tap); while it is held, and in the frame it goes up, rays hit that collider. A key
    /// goes up only when a caller releases it (ReleaseKey).</summary>
    public static class Input
    {
        static Collider s_touched;
        static Vector3 s_point;
        static bool s_held;
        static int s_downFrame = -1, s_upFrame = -1, s_keyUpFrame = -1;
        static KeyCode s_key;

        public static bool multiTouchEnabled { get; set; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetMouseButton(int button) { return button == 0 && s_held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == s_downFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == s_upFrame; }
        public static bool GetKeyUp(KeyCode key) { return key == s_key && Time.frameCount == s_keyUpFrame; }

        /// <summary>Lets the key go up in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { s_key = key; s_keyUpFrame = Time.frameCount + 1; }

        /// <summary>Holds the button down on the collider at that world point from the next frame on.</summary>
        public static void Press(Collider collider, Vector3 point)
        {
            if (!s_held) s_downFrame = Time.frameCount + 1;
            s_touched = collider; s_point = point; s_held = true;
        }
        /// <summary>Lets the button go up in the next frame.</summary>
        public static void Release() { s_held = false; s_upFrame = Time.frameCount + 1; }
        /// <summary>A tap on the collider: the button goes up over it in the next frame.</summary>
        public static void Tap(Collider collider) { s_touched = collider; s_point = collider.transform.position; Release(); }

        internal static bool Touching(out RaycastHit hit)
        {
            hit = new RaycastHit();
            if (!(s_held || Time.frameCount == s_upFrame) || s_touched == null || !s_touched.enabled || !s_touched.gameObject.activeInHierarchy) return false;
            hit.collider = s_touched; hit.point = s_point;
            return true;
        }
        internal static void Reset() { multiTouchEnabled = false; s_touched = null; s_held = false; s_downFrame = s_upFrame = s_keyUpFrame = -1; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    /// <summary>No geometry: a ray hits only the collider the caller touches (see Input), at the touched point.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Input.Touching(out hit); }
        public static RaycastHit[] RaycastAll(Ray ray) { RaycastHit hit; return Input.Touching(out hit) ? new[] { hit } : new RaycastHit[0]; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class Resources
    {
        static readonly string[] DataExtensions = { ".xml", ".txt", ".bytes" };
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action<GameObject>> s_prefabSetups = new Dictionary<string, Action<GameObject>>();

        /// <summary>Where the game's Resources folder is found: copied next to the build output as in the source tree.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

        /// <summary>Art folders whose untyped loads are not prefabs.</summary>
        static readonly Dictionary<string, Type> ArtFolders = new Dictionary<string, Type>
        {
            { "Sounds/", typeof(AudioClip) }, { "Animations/", typeof(AnimationClip) }, { "TrueTypeFonts/", typeof(Font) },
        };

        /// <summary>What a blank prefab holds beyond what a blank tree stands for (array lengths the code indexes),
        /// set by the host when the prefab is first loaded (not a Unity member).</summary>
        public static void RegisterPrefab(string path, Action<GameObject> setup) { s_prefabSetups[path] = setup; s_cache.Clear(); }

        public static Object Load(string path) { return Load(path, null); }
        public static Object Load(string path, Type type)
        {
            Object cached;
            string key = path + "|" + type;
            if (s_cache.TryGetValue(key, out cached) && cached != null) return cached;
            Object result = LoadData(path, type);
            if (result == null && (type == null || type != typeof(TextAsset)))
            {
                if (type == null || type == typeof(Object))
                    type = ArtFolders.Where(a => path.StartsWith(a.Key)).Select(a => a.Value).FirstOrDefault() ?? typeof(GameObject);
                string name = Path.GetFileName(path);
                Action<GameObject> setup;
                if (type == typeof(GameObject))
                {
                    GameObject asset = Blank.CreateAsset(name);
                    if (s_prefabSetups.TryGetValue(path, out setup)) setup(asset);
                    result = asset;
                }
                else if (typeof(Component).IsAssignableFrom(type)) result = Blank.CreateAsset(name).GetComponent(type);
                else
                {
                    result = (Object)Activator.CreateInstance(type, true);
                    result.name = name;
                }
            }
            s_cache[key] = result;
            return result;
        }

        static Object LoadData(string path, Type type)
        {
            if (type != null && type != typeof(TextAsset) && type != typeof(Object)) return null;
            foreach (string ext in DataExtensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static void UnloadUnusedAssets() { }
        internal static void ClearCache() { s_cache.Clear(); s_prefabSetups.Clear(); }
    }

    /// <summary>Keys kept in memory; Save() writes them to a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        public const string FileName = "PlayerPrefs.txt";

        public static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                }
                return s_values;
            }
        }

        internal static void Forget() { s_values = null; }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void SetInt(string key, int value) { Values[key] = "i" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = "f" + value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = "s" + value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }
    }
}
