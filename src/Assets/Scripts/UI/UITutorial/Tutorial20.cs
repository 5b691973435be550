/*
 * Sets its label from tutorial key 20_0. On finishing, it highlights unit index 1 in the scene's
 * UIArenaTeamList if one exists, then calls TutoHelper.CheckAndRunTutorial(21).
 */
using UnityEngine;

public class Tutorial20 : TutorialInterface
{
    public UILabel m_line0;

    private void Awake()
    {
        m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "20_0");
    }

    public override void End()
    {
        UIArenaTeamList uiArenaTeamList = (UIArenaTeamList)FindObjectOfType(typeof(UIArenaTeamList));
        if (uiArenaTeamList != null)
        {
            uiArenaTeamList.HighLightUnit(1);
        }
        TutoHelper.CheckAndRunTutorial(21);
    }
}
