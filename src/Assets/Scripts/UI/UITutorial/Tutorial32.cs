/*
 * Sets its label from tutorial text key 32_0 on Awake; ending it does nothing more.
 */
using UnityEngine;

public class Tutorial32 : TutorialInterface
{
	public UILabel m_line0;

	private void Awake()
	{
		m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "32_0");
	}

	public override void End()
	{
	}
}
