/*
 * Two actions make up a heal for the ally with the lowest HP percentage, using the SkillB
 * animation and a long cast mark. The end action picks the ally only when it runs, heals by Atk
 * times the level's rate, plays the hit sound, and closes the cast. If no ally is found, it skips
 * the heal.
 */
using UnityEngine;

// skill 00960202 效果, 治療血量比例最低的我方單位

public class Skill_00960202_EndAction : Action
{
    private int m_level;

    public Skill_00960202_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        Unit allyUnit = blackboard.GetAnAllyWithLowestHPPercent();

        // If no ally is found, no heal or sound happens, but the cast is still ended.
        if (allyUnit != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            // For example, Atk 80 and healRate 1.5 heal 120 HP after truncation to int.
            allyUnit.TakeHeal((int)(blackboard.Atk() * skillSpecific.s00960202_healRate[m_level]), true, skillSpecific.s00960202_hitParticle);
            Ekho.PlaySound(skillSpecific.s00960202_hitSound);
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00960202 起手

public class Skill_00960202_StartAction : Action
{
    public Skill_00960202_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(2.0f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
