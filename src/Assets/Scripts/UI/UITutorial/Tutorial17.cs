/*
 * Sets its single label from tutorial text key 17_0 on Awake; ending it triggers nothing further.
 */
using UnityEngine;

public class Tutorial17 : TutorialInterface
{
    public UILabel m_line0;

    private void Awake()
    {
        m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "17_0");
    }

    public override void End()
    {
    }
}
