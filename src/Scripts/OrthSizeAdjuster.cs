/*
 * Sets the orthographic size of each active camera from the screen height, so content sized for a
 * 320-high playable area is shown at a chosen scale. It then repositions each EZScreenPlacement to
 * match the new view. Work is static and runs in Awake; it can be called again after the screen
 * changes.
 */
using UnityEngine;

public class OrthSizeAdjuster : MonoBehaviour
{
    public static bool m_pixelPerfect = true;
    public static float m_pixelPerfectLimit = 0.45f;

	// Use this for initialization
	void Awake ()
    {
        Work();
	}

    public static void Work()
    {
        float PLAYABLE_HEIGHT = (320);

        float playableRate = 1.0f;
        const float exclusionRate = 3.0f / 2.0f;
        
        //screenのアスペクトが変わるときはrateをPLAYABLE_HEIGHTに反映させる
        float aspect = (float)Screen.width / (float)Screen.height;
        if (aspect < exclusionRate)
        {
            // On screens narrower than 3:2 the scale is a whole number, never below 1. For
            // example, 768 high gives 2.4, which floors to 2.
            playableRate = Screen.height / PLAYABLE_HEIGHT;
            playableRate = Mathf.Max(1.0f, Mathf.Floor(playableRate));
        }
        else if (Screen.height <= PLAYABLE_HEIGHT)
        {
            playableRate = 1.0f;
        }
        else 
        {
            playableRate = Screen.height / PLAYABLE_HEIGHT;

            //ピクセルパーフェクトの制限値によって拡大率を見る
            if (m_pixelPerfect)
            {
                float decimal_value = playableRate - Mathf.Floor(playableRate);
                // A fraction up to m_pixelPerfectLimit is dropped to get a whole-pixel scale; a
                // larger fraction is kept. For example, 1080 high gives 3.375, which becomes 3;
                // 800 high gives 2.5, which stays 2.5.
                if (decimal_value <= m_pixelPerfectLimit)
                {
                    playableRate = Mathf.Floor(playableRate);
                }
            }
        }

        PLAYABLE_HEIGHT *= playableRate;

        Camera[] cameras = FindObjectsOfType(typeof(Camera)) as Camera[];
        foreach (Camera camera in cameras)
        {
            // Size is Screen.height / (320 × rate) × 110, so an exact fit gives 110 and a
            // rounded-down rate widens the view. For example, 1080 high at rate 3 gives 123.75.
            camera.orthographicSize = Screen.height / PLAYABLE_HEIGHT * 110;
        }

        EZScreenPlacement[] screens = FindObjectsOfType(typeof(EZScreenPlacement)) as EZScreenPlacement[];
        foreach (EZScreenPlacement screen in screens)
        {
            screen.PositionOnScreen();
        }
    }
}
