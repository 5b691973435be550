using UnityEngine;

// Puts the font of the using language on every localized label (a UILabel marked with a LabelLocalizer).
public static class LocalizeFontSwitcher
{
    /// <summary>
    /// FindObjectsOfType returns only active objects. The GameObject version passes true, so
    /// inactive children are changed too.
    /// </summary>
    public static void ScanAndReplaceAllLocalizedLabelInSceneByUsingLanguage()
    {
        Font font = GameDef.GetFontByUsingLanguage();
        foreach (LabelLocalizer labelLocalizer in Object.FindObjectsOfType(typeof(LabelLocalizer)))
        {
            labelLocalizer.ApplyLocalizeFont(font);
        }
    }

    public static void ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(GameObject go)
    {
        Font font = GameDef.GetFontByUsingLanguage();
        foreach (LabelLocalizer labelLocalizer in go.GetComponentsInChildren<LabelLocalizer>(true))
        {
            labelLocalizer.ApplyLocalizeFont(font);
        }
    }
}
