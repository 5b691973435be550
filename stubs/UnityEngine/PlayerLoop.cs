// Stand-in for the Unity player's loop (not a Unity API): the host and the tests drive the scene with
// Step/Run. Each step: pending Starts, FixedUpdate, Update, due Invokes, LateUpdate, OnGUI, destroys, level loads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly HashSet<Component> s_awoken = new HashSet<Component>();
        static readonly HashSet<Component> s_started = new HashSet<Component>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<string, bool>> s_pendingLoads = new List<KeyValuePair<string, bool>>();

        /// <summary>Seconds of real time that one Step stands for when Run is used.</summary>
        public static float FrameTime = 1f / 30f;
        public static bool QuitRequested { get; internal set; }
        public static int FrameCount { get; private set; }

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static IEnumerable<GameObject> LiveObjects() { return s_objects.Where(o => !o.m_destroyed).ToList(); }

        // ---- scenes ----
        public static void RegisterScene(string name, Action builder) { s_scenes[name] = builder; }
        internal static bool HasScene(string name) { return s_scenes.ContainsKey(name); }
        internal static void QueueLoad(string name, bool additive) { s_pendingLoads.Add(new KeyValuePair<string, bool>(name, additive)); }

        /// <summary>Loads a registered scene now (what the host does for the first scene).</summary>
        public static void LoadScene(string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in LiveObjects())
                    if (go.transform.parent == null && !go.m_keepOnLoad) DestroyNow(go);
            }
            Application.loadedLevelName = name;
            Debug.Log("[Scene] " + (additive ? "LoadLevelAdditive " : "LoadLevel ") + name);
            s_scenes[name]();
        }

        /// <summary>Destroys every object (their OnDestroy runs), forgets every invoke, scene and setting: a fresh
        /// player (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            s_objects.Clear(); s_awoken.Clear(); s_started.Clear(); s_invokes.Clear(); s_destroys.Clear();
            s_scenes.Clear(); s_pendingLoads.Clear();
            QuitRequested = false;
            FrameCount = 0;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Random.seed = 0;
            Resources.ClearCache();
        }

        // ---- awake / start ----
        internal static void AwakeComponent(Component c)
        {
            if (c.m_destroyed || !s_awoken.Add(c)) return;
            Messages.Call(c, "Awake", null);
        }
        internal static void AwakeTree(GameObject root)
        {
            foreach (Transform t in root.transform.SelfAndDescendants().ToList())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.m_components.ToList()) AwakeComponent(c);
            }
        }

        static bool Runs(Component c)
        {
            if (c.m_destroyed || !c.gameObject.activeInHierarchy) return false;
            Behaviour b = c as Behaviour;
            return b == null || b.enabled;
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_invokes.RemoveAll(e => ReferenceEquals(e.target, target) && (method == null || e.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_invokes.Any(e => ReferenceEquals(e.target, target) && (method == null || e.method == method));
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float when) { s_destroys.Add(new KeyValuePair<Object, float>(obj, when)); }
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            // A Transform passed in falls to the last branch and is only marked destroyed while
            // its object stays, unlike Unity, which refuses to destroy a Transform and logs an
            // error.
            if (go != null)
            {
                foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.m_components.ToList()) DestroyComponent(c);
                    t.gameObject.m_destroyed = true;
                }
                if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
                s_objects.RemoveAll(o => o.m_destroyed);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                DestroyComponent(c);
                c.gameObject.m_components.Remove(c);
            }
            else obj.m_destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c.m_destroyed) return;
            if (s_awoken.Contains(c)) Messages.Call(c, "OnDestroy", null);
            c.m_destroyed = true;
            s_invokes.RemoveAll(e => ReferenceEquals(e.target, c));
            s_awoken.Remove(c); s_started.Remove(c);
        }

        // ---- the loop ----
        static List<Component> RunningComponents()
        {
            var list = new List<Component>();
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.m_components) if (Runs(c) && !(c is Transform)) list.Add(c);
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (Component c in RunningComponents()) if (Runs(c) && s_started.Contains(c)) Messages.Call(c, message, null);
        }

        /// <summary>Runs one frame of dt real seconds.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            FrameCount++;
            foreach (Component c in RunningComponents())
            {
                if (!Runs(c) || s_started.Contains(c)) continue;
                AwakeComponent(c);
                s_started.Add(c);
                Messages.Call(c, "Start", null);
            }
            // FixedUpdate runs exactly once per Step whatever dt is, unlike Unity, which runs it
            // zero or more times per frame to keep pace with its fixed timestep.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            RunInvokes();
            Broadcast("LateUpdate");
            // OnGUI is called once per Step here, unlike Unity, which calls it once for each GUI
            // event, so usually several times in a frame.
            Broadcast("OnGUI");
            GUI.EndFrame();
            foreach (var d in s_destroys.Where(d => d.Value <= Time.time).ToList())
            {
                s_destroys.Remove(d);
                DestroyNow(d.Key);
            }
            var loads = s_pendingLoads.ToList();
            s_pendingLoads.Clear();
            foreach (var load in loads) LoadScene(load.Key, load.Value);
        }

        static void RunInvokes()
        {
            for (int guard = 0; guard < 1000; guard++)
            {
                InvokeEntry next = s_invokes.Where(e => e.due <= Time.time).OrderBy(e => e.due).FirstOrDefault();
                if (next == null) return;
                if (next.repeat > 0f) next.due += next.repeat; else s_invokes.Remove(next);
                if (next.target.m_destroyed) { s_invokes.Remove(next); continue; }
                if (!Messages.Call(next.target, next.method, null))
                    Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
            }
        }

        /// <summary>Runs frames of FrameTime until the given real seconds have passed or Application.Quit was called.</summary>
        public static void Run(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end - 1e-4f && !QuitRequested) Step(FrameTime);
        }

        /// <summary>Runs frames until the condition holds or the seconds are up; says whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (!condition())
            {
                if (Time.realtimeSinceStartup >= end - 1e-4f || QuitRequested) return false;
                Step(FrameTime);
            }
            return true;
        }
    }
}
