/*
 * Sets its label from tutorial key 22_0 and, already on Awake, highlights unit index 1 in any
 * UIArenaTeamList present. Finishing it calls TutoHelper.CheckAndRunTutorial(23).
 */
using UnityEngine;

public class Tutorial22 : TutorialInterface
{
    public UILabel m_line0;

    private void Awake()
    {
        m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "22_0");

        UIArenaTeamList uiArenaTeamList = (UIArenaTeamList)FindObjectOfType(typeof(UIArenaTeamList));
        if (uiArenaTeamList != null)
        {
            uiArenaTeamList.HighLightUnit(1);
        }
    }

    public override void End()
    {
        TutoHelper.CheckAndRunTutorial(23);
    }
}
