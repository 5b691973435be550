/*
 * Runs a blade-storm skill in three steps. The start step picks a dangerous enemy and opens a
 * cast. The active step plays a particle on that target. The end step damages the units around the
 * target and stuns each one it hit. The start and active steps fall back to the default AI when no
 * target is found or the target is gone. The end step takes the damaged-unit list from
 * CauseSkillAoeMultiplyDamageToTarget and uses that one list both for the stuns and for the
 * arena-line check.
 */
using UnityEngine;

// skill 00900502 起手

public class Skill_00900502_StartAction : Action
{
    public Skill_00900502_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetADangerousEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillB");
            blackboard.PlayParticle("CastSpell", false);
            blackboard.MarkStartCasting(2.0f);
            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_castSpellSE);
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900502 生效, 在目標敵人身上放出劍刃風暴 (斬擊音效由 builder 連續播放)

public class Skill_00900502_ActiveAction : Action
{
    public Skill_00900502_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // The target is checked again here, so the particle is never played on a target that was
        // lost after the start step.
        if (blackboard.TargetUnit() != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            blackboard.PlayParticleOnTarget(skillSpecific.s00900502_activeParticle);
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900502 效果, 傷害目標周圍敵人並暈眩一定時間

public class Skill_00900502_EndAction : Action
{
    /// <summary>
    /// Indexes both s00900502_atkMultiply and s00900502_effectTime, so it must be valid for both
    /// arrays.
    /// </summary>
    private int m_level;

    public Skill_00900502_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // Only units in the returned list are stunned. An empty list means no stuns, no
        // slow-motion call and no line.
        System.Collections.Generic.List<Unit> targetUnitList = blackboard.CauseSkillAoeMultiplyDamageToTarget(skillSpecific.s00900502_atkMultiply[m_level], skillSpecific.s00900502_hitParticle, skillSpecific.s00900502_hitSound, 90.0f, Color.blue);

        foreach (Unit targetUnit in targetUnitList)
        {
            // The caster is passed as the stun's source through a cast of the blackboard, which
            // needs the blackboard object to be a Unit.
            targetUnit.AddEffect(new Effect_Stun((Unit)blackboard, targetUnit, skillSpecific.s00900502_effectTime[m_level]));
        }

        if (targetUnitList.Count > 1 && TheStar.ExecuteRandomSlowMotion())
        {
            // 法術台詞提醒
            blackboard.DisplaySpellArenaLine();
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
