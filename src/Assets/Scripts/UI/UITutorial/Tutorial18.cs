/*
 * Sets its single label from tutorial text key 18_0 on Awake; finishing it calls
 * TutoHelper.CheckAndRunTutorial(19).
 */
using UnityEngine;

public class Tutorial18 : TutorialInterface
{
    public UILabel m_line0;

    private void Awake()
    {
        m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "18_0");
    }

    public override void End()
    {
        TutoHelper.CheckAndRunTutorial(19);
    }
}
