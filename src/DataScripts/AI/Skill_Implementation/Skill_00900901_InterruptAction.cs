/*
 * Runs a dash-and-strike interrupt skill in five steps. The start step targets a casting enemy, or
 * else a dangerous one. The active step dashes to it. The post-active step strikes and tries to
 * interrupt. The pre-end step strikes again and shakes the arena. The end step plays a closing
 * particle and resets the AI. Start and active fall back to the default AI when there is no
 * target. The post-active and pre-end steps each take their own level to index the shared damage
 * tables.
 */
using UnityEngine;

// skill 00900901 起手

public class Skill_00900901_StartAction : Action
{
    public Skill_00900901_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // 優先選定正在施法的敵人, 否則選定危險的敵人

        if (blackboard.TargetACastingEnemy() || blackboard.TargetADangerousEnemy())
        {
            // || short-circuits, so TargetADangerousEnemy is only called when TargetACastingEnemy
            // found nothing.
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastTechnique", false);
            // Two particles play here: the shared cast particle and this skill's own start
            // particle.
            blackboard.PlayParticle(skillSpecific.s00900901_startParticle, false);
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

// skill 00900901 生效, 衝向目標敵人

public class Skill_00900901_ActiveAction : Action
{
    public Skill_00900901_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetUnit() != null)
        {
            // The move and the root animation only start when the target chosen at start still
            // exists.
            blackboard.iTweenMoveToTargetEnemy(0.2f, 40.0f);
            blackboard.PlayRootAnimation("jump");
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900901 第一擊, 目標正在施法時打斷並造成較高傷害

public class Skill_00900901_PostActiveAction : Action
{
    /// <summary>
    /// Indexes s00900901_atkMultiplyInterrupt and s00900901_atkMultiply.
    /// </summary>
    private int m_level;

    public Skill_00900901_PostActiveAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.FaceTargetEnemy();

        // InterruptTargetCasting is also the branch test. When it returns true, the interrupt
        // multiplier, particle and sound are used and the line may show. Otherwise the normal
        // values are used and no line is tried.
        if (blackboard.InterruptTargetCasting())
        {
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00900901_atkMultiplyInterrupt[m_level], skillSpecific.s00900901_hitParticleInterrupt, skillSpecific.s00900901_hitSoundInterrupt, Color.yellow);

            if (TheStar.ExecuteRandomSlowMotion())
            {
                // 技能台詞提醒
                blackboard.DisplayTechArenaLine();
            }
        }
        else
        {
            // Uses the same table as the pre-end step, so with equal levels an uninterrupted skill
            // deals two equal hits.
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00900901_atkMultiply[m_level], skillSpecific.s00900901_hitParticle, skillSpecific.s00900901_hitSound, Color.yellow);
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900901 收尾, 第二擊

public class Skill_00900901_PreEndAction : Action
{
    /// <summary>
    /// Indexes s00900901_atkMultiply for the second hit.
    /// </summary>
    private int m_level;

    public Skill_00900901_PreEndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // Turns to the target again before the second hit.
        blackboard.FaceTargetEnemy();
        blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00900901_atkMultiply[m_level], skillSpecific.s00900901_hitParticle, skillSpecific.s00900901_hitSound, Color.yellow);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900901 結束

public class Skill_00900901_EndAction : Action
{
    public Skill_00900901_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // Takes no level; it only plays the end particle and resets the AI.
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.PlayParticle(skillSpecific.s00900901_endParticle, false);
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
