/*
 * Runs a self-buff in two steps. The start step opens a cast with no target check. The end step
 * adds a feedback effect to the caster for the level's duration, then closes the cast and resets
 * the AI.
 */
using UnityEngine;

// skill 00900702 起手

public class Skill_00900702_StartAction : Action
{
    public Skill_00900702_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(0.6f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900702 效果, 自己一定時間內反彈技能傷害

public class Skill_00900702_EndAction : Action
{
    /// <summary>
    /// Index into s00900702_effectTime.
    /// </summary>
    private int m_level;

    public Skill_00900702_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.AddEffect(new Effect_Feedback((Unit)blackboard, (Unit)blackboard, skillSpecific.s00900702_effectTime[m_level]));

        // The line is only considered when the caster's health rate is below 0.5. For example, 0.4
        // passes and 0.5 does not, and ExecuteRandomSlowMotion is not called in the failing case.
        if (blackboard.HealthRate() < 0.5f && TheStar.ExecuteRandomSlowMotion())
        {
            // 法術台詞提醒
            blackboard.DisplaySpellArenaLine();
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
