// Stand-in for Unity's IMGUI (GUI, GUILayout): layout calls draw nothing. A caller can press a button by its
// label (or "label/button" for the button that follows a label) and type into the text field that follows a
// label; both take effect in the next OnGUI pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUILayoutOption { }

    public static class GUI
    {
        static readonly HashSet<string> s_pressed = new HashSet<string>();
        static readonly Dictionary<string, string> s_typed = new Dictionary<string, string>();
        static string s_lastLabel = string.Empty;

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        /// <summary>Presses the button with this label, or "label/button" for the one after that label, in the next OnGUI pass (not a Unity member).</summary>
        public static void Press(string label) { s_pressed.Add(label); }
        /// <summary>Types text into the text field that follows this label in the next OnGUI pass (not a Unity member).</summary>
        public static void Type(string label, string text) { s_typed[label] = text; }

        internal static void EndFrame()
        {
            s_pressed.Clear();
            s_typed.Clear();
            s_lastLabel = string.Empty;
        }
        internal static void Reset() { EndFrame(); color = Color.white; backgroundColor = Color.white; matrix = Matrix4x4.identity; }

        internal static void Label(string text) { s_lastLabel = text ?? string.Empty; }
        internal static bool Button(string text)
        {
            return s_pressed.Remove(text) || s_pressed.Remove(s_lastLabel + "/" + text);
        }
        internal static string TextField(string text)
        {
            string typed;
            if (s_typed.TryGetValue(s_lastLabel, out typed))
            {
                s_typed.Remove(s_lastLabel);
                return typed;
            }
            return text;
        }

        public static void FocusControl(string name) { }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Button(text) ? !value : value; }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(text); }
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options) { return value; }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(string style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(string style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
}
