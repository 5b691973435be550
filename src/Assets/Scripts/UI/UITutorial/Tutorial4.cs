/*
 * Sets its label from tutorial key 4_0. Finishing it highlights unit index 0 in the scene's
 * UIArenaTeamList if present, then calls TutoHelper.CheckAndRunTutorial(5).
 */
using UnityEngine;

public class Tutorial4 : TutorialInterface
{
	public UILabel m_line0;

	private void Awake()
	{
		m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "4_0");
	}

    public override void End()
    {
        UIArenaTeamList uiArenaTeamList = (UIArenaTeamList)FindObjectOfType(typeof(UIArenaTeamList));
        if (uiArenaTeamList != null)
        {
            uiArenaTeamList.HighLightUnit(0);
        }
        TutoHelper.CheckAndRunTutorial(5);
    }
}
