/*
 * Sets its single label from tutorial text key 41_0 on Awake; ending it triggers nothing further.
 */
using UnityEngine;

public class Tutorial41 : TutorialInterface
{
    public UILabel m_line0;

    private void Awake()
    {
        m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "41_0");
    }

    public override void End()
    {
    }
}
