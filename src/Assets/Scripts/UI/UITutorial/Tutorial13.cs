/*
 * Fills two labels from tutorial text keys 13_0 and 13_1 on Awake; finishing it calls
 * TutoHelper.CheckAndRunTutorial(14).
 */
using UnityEngine;

public class Tutorial13 : TutorialInterface
{
	public UILabel m_line0;
	public UILabel m_line1;

	private void Awake()
	{
		m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "13_0");
		m_line1.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "13_1");
	}

	public override void End()
	{
		TutoHelper.CheckAndRunTutorial(14);
	}
}
