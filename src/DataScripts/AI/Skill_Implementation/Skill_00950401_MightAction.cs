/*
 * Runs a team attack buff in two steps. The start step opens a minion-style cast with no target
 * check. The end step gives every ally from GetAllAllies a Might effect using the level's duration
 * and rate, then closes the cast and resets the AI. Unlike the skills that show lines, no arena
 * line is shown here.
 */
using UnityEngine;

// skill 00950401 起手

public class Skill_00950401_StartAction : Action
{
    public Skill_00950401_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastMinionSkill", false);
        blackboard.MarkStartCasting(1.5f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castMinionSkillSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00950401 效果, 我方全體一定時間內提升攻擊力

public class Skill_00950401_EndAction : Action
{
    /// <summary>
    /// Indexes s00950401_effectTime and s00950401_upRate.
    /// </summary>
    private int m_level;

    public Skill_00950401_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        foreach (Unit ally in blackboard.GetAllAllies())
        {
            // Each ally gets its own effect, with the caster as source.
            ally.AddEffect(new Effect_Might((Unit)blackboard, ally, skillSpecific.s00950401_effectTime[m_level], skillSpecific.s00950401_upRate[m_level]));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
