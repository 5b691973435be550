/*
 * Runs a three-step sweep skill for the blackboard's unit. The start action picks a random enemy
 * and opens a cast. The active action turns to that enemy and plays a left or right sweep
 * particle. The end action damages the enemies in front, shakes the arena, closes the cast and
 * returns to the default AI. Every step returns SUCCESS, even when it did nothing. Per-level
 * numbers come from the table given by Hermes.GetSkillSpecific, indexed by the level passed to the
 * end action.
 */
using UnityEngine;

// skill 00900501 起手

public class Skill_00900501_StartAction : Action
{
    public Skill_00900501_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // Facing, animation, cast mark and sound run only after TargetARandomEnemy reports a
        // target. With no enemy to target, the skill is dropped here and the unit goes back to its
        // default AI, still returning SUCCESS.
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastTechnique", false);
            blackboard.MarkStartCasting(1.0f);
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

// skill 00900501 生效, 朝面向放出橫掃特效

public class Skill_00900501_ActiveAction : Action
{
    public Skill_00900501_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // Turning to the target before reading Facing makes the particle side follow the target.
        // Any facing other than Right takes the left particle.
        blackboard.FaceTargetEnemy();
        if (blackboard.Facing() == UnitDefine.UnitFacing.Right)
        {
            blackboard.PlayParticle(skillSpecific.s00900501_activeParticleR, false);
        }
        else
        {
            blackboard.PlayParticle(skillSpecific.s00900501_activeParticleL, false);
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900501 效果, 傷害面前範圍內的所有敵人

public class Skill_00900501_EndAction : Action
{
    /// <summary>
    /// Index into the s00900501 per-level tables. It must be inside their bounds or the lookup
    /// throws.
    /// </summary>
    private int m_level;

    public Skill_00900501_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        System.Collections.Generic.List<Unit> targetUnitList = blackboard.CauseSkillAoeMultiplyDamageToEnemiesInFront(skillSpecific.s00900501_atkMultiply[m_level], skillSpecific.s00900501_hitParticle, skillSpecific.s00900501_hitSound, skillSpecific.s00900501_range, Color.yellow);

        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);

        // && short-circuits, so ExecuteRandomSlowMotion is only called when two or more units were
        // hit. One hit or none never shows the line.
        if (targetUnitList.Count > 1 && TheStar.ExecuteRandomSlowMotion())
        {
            // 技能台詞提醒
            blackboard.DisplayTechArenaLine();
        }

        // Closes the cast opened by MarkStartCasting in the start step before the AI is reset.
        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
