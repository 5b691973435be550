/*
 * Fills two labels from tutorial text keys 16_0 and 16_1 on Awake; finishing it calls
 * TutoHelper.CheckAndRunTutorial(17) and takes no other action.
 */
using UnityEngine;

public class Tutorial16 : TutorialInterface
{
    public UILabel m_line0;
    public UILabel m_line1;

    private void Awake()
    {
        m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "16_0");
        m_line1.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "16_1");
    }

    public override void End()
    {
        TutoHelper.CheckAndRunTutorial(17);
    }
}
