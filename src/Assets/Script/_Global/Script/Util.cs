/*
 * Stateless helpers for approximate vector equality, building colours from 0–255 values, random
 * booleans and turning the screen's pixel size into a point size.
 */
using UnityEngine;

public static class Util {
    /// <summary>
    /// Each component is compared with Mathf.Approximately, and all of them must match.
    /// </summary>
    public static bool VecEqual(Vector3 vec1, Vector3 vec2) {
        return (Mathf.Approximately(vec1.x, vec2.x) && Mathf.Approximately(vec1.y, vec2.y) && Mathf.Approximately(vec1.z, vec2.z) );
    }
    
    public static bool VecEqual(Vector2 vec1, Vector2 vec2) {
        return (Mathf.Approximately(vec1.x, vec2.x) && Mathf.Approximately(vec1.y, vec2.y) );
    }

    // Color related
    public static Color RandomColor() {
        return new Color(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f));
    }

    /// <summary>
    /// Divides each value by 255, so (255, 128, 0, 255) gives about (1, 0.502, 0, 1). Values are
    /// not clamped, so 300 gives more than 1.
    /// </summary>
    public static Color ColorConvert(int r, int g, int b, int a) {
        return new Color((float)r/(float)255, (float)g/(float)255, (float)b/(float)255, (float)a/(float)255);
    }

    public static Color ColorConvert(int r, int g, int b) {
        // The three-argument Color constructor leaves alpha at 1.
        return new Color((float)r/(float)255, (float)g/(float)255, (float)b/(float)255);
    }


    // Random related
    public static bool RandomBool() {
        float roll = UnityEngine.Random.value;
        if (roll >= 0.5f) {
            return true;
        }
        return false;
    }
    
    // Give out a random bool with the TRUE ratio.
    public static bool RandomBool(float rate) {
        // Random.value lies in 0..1, so a rate of 0.25 returns true about a quarter of the time. A
        // rate of 0 never returns true, and a rate above 1 always does.
        float roll = UnityEngine.Random.value;
        if (roll < rate) {
            return true;
        }
        return false;
    }
    
    // Division Conversion related
    
    public static void GetIOSPointWidthHeight(out int pointWidth, out int pointHeight) {
        // Just pass the original sreen width and height
        if (Screen.width == 480 && Screen.height == 320 || Screen.width == 1024 && Screen.height == 768) {
            pointWidth = Screen.width;
            pointHeight = Screen.height;
        }
        else if (Screen.width == 2208 && Screen.height == 1242) {
            //iPhone 6 plus
            pointWidth = Screen.width / 3;
            pointHeight = Screen.height / 3;
        }
        else {
            pointWidth = Screen.width / 2;
            pointHeight = Screen.height / 2;
        }
        
        return;
    }

}
