/*
 * Runs a freezing area skill in three steps. The start step picks a random enemy and opens a cast.
 * The active step plays a particle on that target and a sound. The end step damages the units
 * around the target and slows each one it hit. Damage, duration and slow rate are read from
 * per-level arrays using the level given to the end step.
 */
using UnityEngine;

// skill 00900902 起手

public class Skill_00900902_StartAction : Action
{
    public Skill_00900902_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillB");
            blackboard.PlayParticle("CastSpell", false);
            blackboard.MarkStartCasting(1.5f);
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

// skill 00900902 生效

public class Skill_00900902_ActiveAction : Action
{
    public Skill_00900902_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // The particle is placed on the target chosen by the start step.
        blackboard.PlayParticleOnTarget(skillSpecific.s00900902_activeParticle);
        Ekho.PlaySound(skillSpecific.s00900902_activeSound);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900902 效果, 傷害目標周圍敵人並使其緩速一定時間

public class Skill_00900902_EndAction : Action
{
    /// <summary>
    /// Indexes atkMultiply, effectTime and effectRate of skill 00900902.
    /// </summary>
    private int m_level;

    public Skill_00900902_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // The particle and sound arguments are empty, so no per-hit feedback plays. The returned
        // list drives the slows and the line check.
        System.Collections.Generic.List<Unit> targetUnitList = blackboard.CauseSkillAoeMultiplyDamageToTarget(skillSpecific.s00900902_atkMultiply[m_level], string.Empty, string.Empty, 90.0f, Color.blue);

        foreach (Unit targetUnit in targetUnitList)
        {
            targetUnit.AddEffect(new Effect_Frozen((Unit)blackboard, targetUnit, skillSpecific.s00900902_effectTime[m_level], skillSpecific.s00900902_effectRate[m_level]));
        }
        // One hit sound plays after the loop, even when the list is empty.
        Ekho.PlaySound(skillSpecific.s00900902_hitSound);

        // Needs two or more units hit before ExecuteRandomSlowMotion is called.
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
