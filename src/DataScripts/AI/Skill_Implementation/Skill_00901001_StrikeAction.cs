/*
 * Runs a single-target strike in three steps. The start step targets a weak enemy and opens a
 * cast, or falls back to the default AI. The active step hits that enemy, may show a line, and
 * closes the cast. The end step only resets the AI.
 */
using UnityEngine;

// skill 00901001 起手

public class Skill_00901001_StartAction : Action
{
    public Skill_00901001_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetAWeakEnemy())
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastTechnique", false);
            blackboard.PlayParticle(skillSpecific.s00901001_startParticle, false);
            blackboard.MarkStartCasting(0.5f);
            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_castTechSE);
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901001 生效+效果, 單體傷害

public class Skill_00901001_ActiveAction : Action
{
    /// <summary>
    /// Indexes s00901001_atkMultiply.
    /// </summary>
    private int m_level;

    public Skill_00901001_ActiveAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.FaceTargetEnemy();
        blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00901001_atkMultiply[m_level], skillSpecific.s00901001_hitParticle, skillSpecific.s00901001_hitSound, Color.yellow);

        // The line only rolls when the hit left the target at zero HP or less. The null check
        // comes first, so CurrentHP is never read on a missing target.
        if (blackboard.TargetUnit() != null && blackboard.TargetUnit().CurrentHP() <= 0 && TheStar.ExecuteRandomSlowMotion())
        {
            // 技能台詞提醒
            blackboard.DisplayTechArenaLine();
        }

        // The cast closes here, in the active step, so the end step only has to reset the AI.
        blackboard.MarkEndCasting();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901001 結束

public class Skill_00901001_EndAction : Action
{
    public Skill_00901001_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
