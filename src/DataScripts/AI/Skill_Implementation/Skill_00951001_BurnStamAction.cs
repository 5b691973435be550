/*
 * Two actions make up one SP-burning skill. The start action picks a random enemy, faces it, plays
 * the cast animation, particle and sound, and calls MarkStartCasting. The end action reads that
 * target back from the blackboard, burns its SP by an amount looked up for the skill level, and
 * closes the cast. Both actions return SUCCESS on every path.
 */
using UnityEngine;

// skill 00951001 起手

public class Skill_00951001_StartAction : Action
{
    public Skill_00951001_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // If no enemy can be targeted, the cast is abandoned and the default AI resumes, but
        // SUCCESS is still returned.
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastMinionSkill", false);
            blackboard.MarkStartCasting(2.0f);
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

// skill 00951001 效果, 燃燒目標敵人一定量體力

public class Skill_00951001_EndAction : Action
{
    /// <summary>
    /// Index into the SkillSpecific per-level tables; it must be a valid index into
    /// s00951001_burnAmount.
    /// </summary>
    private int m_level;

    public Skill_00951001_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        Unit targetUnit = blackboard.TargetUnit();

        // The target can be gone by the time the cast ends. In that case no SP is burned, but
        // MarkEndCasting and SwitchToDefaultAI still run.
        if (targetUnit != null)
        {
            targetUnit.BurnSP(skillSpecific.s00951001_burnAmount[m_level], true, skillSpecific.s00951001_hitParticle);
            Ekho.PlaySound(skillSpecific.s00951001_hitSound);
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
