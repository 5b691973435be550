using UnityEngine;

// Keeper of the game's time: pause, the battle speed (default time scale) and the short slow motions.
// Time.timeScale is set here only, from the three of them together.
public class TheStar : MonoBehaviour
{
    private static float SlowMotionTimeScale = 0.2f;
    private static float SlowMotionRealTime = 1.0f;    // seconds of real time
    private static float RandomSlowMotionRate = 0.2f;

    private static TheStar m_instance;

    private float m_defaultTimeScale = 1.0f;
    private bool m_isPause;
    private bool m_isSlowMotion;
    private float m_slowMotionEndTime;

    private static TheStar Instance()
    {
        if (m_instance == null)
        {
            GameObject starObject = new GameObject("TheStar");
            DontDestroyOnLoad(starObject);
            m_instance = starObject.AddComponent<TheStar>();
        }
        return m_instance;
    }

    // Fires a slow motion now and then; says whether it fired (never while one runs or time is paused).
    public static bool ExecuteRandomSlowMotion()
    {
        TheStar star = Instance();
        if (star.m_isSlowMotion || star.m_isPause || !Util.RandomBool(RandomSlowMotionRate))
        {
            return false;
        }
        ExecuteSlowMotion();
        return true;
    }

    public static void ExecuteSlowMotion()
    {
        TheStar star = Instance();
        star.m_isSlowMotion = true;
        star.m_slowMotionEndTime = Time.realtimeSinceStartup + SlowMotionRealTime;
        star.ApplyTimeScale();
    }

    public static void PauseTime()
    {
        TheStar star = Instance();
        star.m_isPause = true;
        star.ApplyTimeScale();
    }

    // Back to the default time scale: ends the pause and any slow motion.
    public static void ResumeTime()
    {
        TheStar star = Instance();
        star.m_isPause = false;
        star.m_isSlowMotion = false;
        star.ApplyTimeScale();
    }

    public static bool IsPauseTime()
    {
        return Instance().m_isPause;
    }

    public static void SetDefaultTimeScale(float timeScale)
    {
        TheStar star = Instance();
        star.m_defaultTimeScale = timeScale;
        star.ApplyTimeScale();
    }

    private void ApplyTimeScale()
    {
        if (m_isPause)
        {
            Time.timeScale = 0.0f;
        }
        else if (m_isSlowMotion)
        {
            Time.timeScale = SlowMotionTimeScale;
        }
        else
        {
            Time.timeScale = m_defaultTimeScale;
        }
    }

    void Update()
    {
        if (m_isSlowMotion && !m_isPause && Time.realtimeSinceStartup >= m_slowMotionEndTime)
        {
            m_isSlowMotion = false;
            ApplyTimeScale();
        }
    }
}
