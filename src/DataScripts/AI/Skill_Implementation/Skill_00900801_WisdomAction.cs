/*
 * Runs a team buff in two steps. The start step opens a cast with no target check. The end step
 * plays a particle and gives every ally from GetAllAllies a Wisdom effect whose strength scales
 * with the caster's Atk. It then may show a line, closes the cast and resets the AI.
 */
using UnityEngine;

// skill 00900801 起手

public class Skill_00900801_StartAction : Action
{
    public Skill_00900801_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastTechnique", false);
        blackboard.MarkStartCasting(1.0f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castTechSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900801 效果, 我方全體一定時間內持續回復法力

public class Skill_00900801_EndAction : Action
{
    /// <summary>
    /// Indexes s00900801_effectTime and s00900801_restoreRate.
    /// </summary>
    private int m_level;

    public Skill_00900801_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.PlayParticle(skillSpecific.s00900801_activeParticle, false);

        foreach (Unit ally in blackboard.GetAllAllies())
        {
            // The amount uses the caster's Atk, not the ally's. For example, Atk 200 at rate 0.1
            // gives 20 for every ally.
            ally.AddEffect(new Effect_Wisdom((Unit)blackboard, ally, skillSpecific.s00900801_effectTime[m_level], blackboard.Atk() * skillSpecific.s00900801_restoreRate[m_level], 1.0f));
        }

        // This roll uses Util.RandomBool instead of TheStar.ExecuteRandomSlowMotion and has no
        // count condition.
        if (Util.RandomBool(0.09f))
        {
            // 技能台詞提醒
            blackboard.DisplayTechArenaLine();
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
