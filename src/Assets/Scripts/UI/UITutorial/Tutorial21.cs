/*
 * Shows tutorial key 21_0 with the Skill-category descriptions 00900101_desc and 00900102_desc. On
 * finishing, it finds the scene's LevelDirector and calls StartFight, doing nothing if none is
 * found. No further tutorial is chained.
 */
using UnityEngine;

public class Tutorial21 : TutorialInterface
{
    public UILabel m_line0;
    public UILabel m_line1;
    public UILabel m_line2;

    private void Awake()
    {
        m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "21_0");
        m_line1.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, "00900101_desc");
        m_line2.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, "00900102_desc");
    }

    public override void End()
    {
        LevelDirector levelDirector = (LevelDirector)FindObjectOfType(typeof(LevelDirector));
        if (levelDirector != null)
        {
            levelDirector.StartFight();
        }
    }
}
