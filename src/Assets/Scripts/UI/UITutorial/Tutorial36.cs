/*
 * Sets its label from tutorial key 36_0. Finishing it calls StartFight on the scene's
 * LevelDirector when one is found, and chains no tutorial.
 */
using UnityEngine;

public class Tutorial36 : TutorialInterface
{
    public UILabel m_line0;

    private void Awake()
    {
        m_line0.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Tutorial, GameDef.UsingLanguage, "36_0");
    }

    public override void End()
    {
        LevelDirector levelDirector = (LevelDirector)FindObjectOfType(typeof(LevelDirector));
        if (levelDirector != null)
        {
            levelDirector.StartFight();
        }
    }
}
