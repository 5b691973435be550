/*
 * A curse spell. The start action plays the cast effects and opens a half-second casting window
 * without choosing a target. The end action gives each enemy the blackboard returns a Cursed
 * effect built from the level's duration and reduction rate, then closes the window and returns to
 * the default AI.
 */
using UnityEngine;

// skill 00970503 效果, 詛咒敵方全體降低防禦一定時間

public class Skill_00970503_EndAction : Action
{
    private int m_level;

    public Skill_00970503_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        foreach (Unit targetUnit in blackboard.GetAllEnemies())
        {
            // Each enemy gets its own effect instance, with the caster passed as its source.
            targetUnit.AddEffect(new Effect_Cursed((Unit)blackboard, targetUnit, skillSpecific.s00970503_effectTime[m_level], skillSpecific.s00970503_reduceRate[m_level]));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970503 起手

public class Skill_00970503_StartAction : Action
{
    public Skill_00970503_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(0.5f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
