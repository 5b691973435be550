/*
 * Shows every notice through one persistent instance, loaded from a shared prefab the first time
 * ShowString needs it, with its labels switched to the fonts of the using language. The Show
 * overloads look up a localized string, in the General category unless one is given, and pass it
 * to ShowString. ShowAchievement builds its key from the ID. ShowString logs the text, sets the
 * label and the blocker, plays the show animation and restarts the hide timer, so a newer notice
 * replaces the older one and gets its full time. HideNotice plays the hide animation and drops the
 * blocker, while HideWorkingBlocker drops the blocker early and leaves the text showing.
 */
using UnityEngine;

// The on-screen notice: a line (a localized string or a given one) shown on the notice label for a while,
// the achievement notice (the achievement's title), and the working blocker that keeps taps off the UI
// while a blocking notice shows. The label keeps the last notice; each notice also goes to the log.
public class Notify : MonoBehaviour
{
    // Index into the save's achievement arrays (AchievementHelper.AchievementCount of them)
    public enum AchievementType
    {
        Achievement000, Achievement001, Achievement002, Achievement003, Achievement004,
        Achievement005, Achievement006, Achievement007, Achievement008, Achievement009,
        Achievement010, Achievement011, Achievement012, Achievement013, Achievement014,
        Achievement015, Achievement016, Achievement017, Achievement018, Achievement019,
        Achievement020, Achievement021, Achievement022, Achievement023, Achievement024,
        Achievement025, Achievement026, Achievement027, Achievement028, Achievement029,
        Achievement030, Achievement031, Achievement032, Achievement033, Achievement034,
        Achievement035, Achievement036, Achievement037, Achievement038, Achievement039,
        Achievement040, Achievement041, Achievement042, Achievement043, Achievement044,
    }

    public UILabel m_label;
    public GameObject m_workingBlocker;

    private static string NotifyObjectName = "Notify";
    private static float DefaultShowTime = 1.5f;
    private static Notify m_instance;

    private static Notify Instance()
    {
        if (m_instance == null)
        {
            GameObject notifyObject = Instantiate(Resources.Load(ResourcePath.SharePrefabPath + NotifyObjectName)) as GameObject;
            // Kept across scene loads, so the static reference stays valid and the font switch
            // below runs only once.
            DontDestroyOnLoad(notifyObject);
            m_instance = notifyObject.GetComponent<Notify>();
            LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(notifyObject);
        }
        return m_instance;
    }

    public static void Show(string stringID, bool blockInput)
    {
        Show(stringID, Hermes.LocalizedStringCatType.General, blockInput);
    }

    public static void Show(string stringID, Hermes.LocalizedStringCatType catType, bool blockInput)
    {
        ShowString(Hermes.GetLocalizedString(catType, GameDef.UsingLanguage, stringID), blockInput, DefaultShowTime);
    }

    public static void Show(string stringID, bool blockInput, float showTime)
    {
        ShowString(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, stringID), blockInput, showTime);
    }

    public static void ShowString(string str, bool blockInput)
    {
        ShowString(str, blockInput, DefaultShowTime);
    }

    public static void ShowAchievement(int achievementID)
    {
        // The key is the ID padded to three digits: 7 gives "007_title".
        ShowString(Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Achievement, GameDef.UsingLanguage, achievementID.ToString("000") + "_title"), false, DefaultShowTime);
    }

    public static void HideWorkingBlocker()
    {
        // Before the first notice there is no instance, and this call creates none.
        if (m_instance != null)
        {
            m_instance.m_workingBlocker.SetActive(false);
        }
    }

    private static void ShowString(string str, bool blockInput, float showTime)
    {
        Debug.Log("[Notify] " + str);

        Notify notify = Instance();
        notify.m_label.text = str;
        // A non-blocking notice also clears a blocker left by an earlier blocking one.
        notify.m_workingBlocker.SetActive(blockInput);
        notify.animation.Play("ShowNotify");

        // Restarts the timer so that an earlier notice's pending hide can't cut this one short: a
        // notice at 0 s and another at 1 s, each shown for 1.5 s, both hide at 2.5 s.
        notify.CancelInvoke("HideNotice");
        notify.Invoke("HideNotice", showTime);
    }

    private void HideNotice()
    {
        animation.Play("HideNotify");
        m_workingBlocker.SetActive(false);
    }
}
