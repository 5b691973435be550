/*
 * Shows tutorial key 6_0 with the Skill-category descriptions 00900201_desc and 00900202_desc.
 * Ending it does nothing, so no tutorial or fight start follows from this step.
 */
using UnityEngine;

public class Tutorial6 : TutorialInterface
{
    public UILabel m_line0;
    public UILabel m_line1;
    public UILabel m_line2;

    private void Awake()
    {
        m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "6_0");
        m_line1.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, "00900201_desc");
        m_line2.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, GameDef.UsingLanguage, "00900202_desc");
    }

    public override void End()
    {
    }
}
