/*
 * Runs a minion defence-lowering debuff in two steps. The start step picks a random enemy and
 * opens a cast, or falls back to the default AI. The end step adds a Cursed effect to that target
 * when it still exists, then closes the cast and resets the AI.
 */
using UnityEngine;

// skill 00950901 起手

public class Skill_00950901_StartAction : Action
{
    public Skill_00950901_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastMinionSkill", false);
            blackboard.MarkStartCasting(1.5f);
            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_castMinionSkillSE);
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00950901 效果, 目標敵人一定時間內防禦力降低

public class Skill_00950901_EndAction : Action
{
    /// <summary>
    /// Indexes s00950901_effectTime and s00950901_reduceRate.
    /// </summary>
    private int m_level;

    public Skill_00950901_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        Unit targetUnit = blackboard.TargetUnit();

        // When the target is gone, the effect is skipped, but the cast is still closed and the AI
        // is still reset.
        if (targetUnit != null)
        {
            targetUnit.AddEffect(new Effect_Cursed((Unit)blackboard, targetUnit, skillSpecific.s00950901_effectTime[m_level], skillSpecific.s00950901_reduceRate[m_level]));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
