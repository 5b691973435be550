using UnityEngine;
using System.Collections.Generic;

// The game's on-screen debug console: what Out writes is drawn at the top-left of the screen (the last
// MaxLineCount lines) and goes to the log; CLR clears the screen.
public class Console : MonoBehaviour
{
    private static int MaxLineCount = 20;
    private static List<string> m_lines = new List<string>();
    private static Console m_instance;

    public static void Out(string str)
    {
        Debug.Log("[Console] " + str);

        m_lines.Add(str);
        if (m_lines.Count > MaxLineCount)
        {
            m_lines.RemoveAt(0);
        }

        if (m_instance == null)
        {
            GameObject consoleObject = new GameObject("Console");
            DontDestroyOnLoad(consoleObject);
            m_instance = consoleObject.AddComponent<Console>();
        }
    }

    public static void CLR()
    {
        m_lines.Clear();
    }

    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        foreach (string line in m_lines)
        {
            GUILayout.Label(line);
        }
        GUILayout.EndArea();
    }
}
