/*
 * Runs a taunt skill with no target selection. The start step opens a cast without any check. The
 * active step plays a particle, an arena quake and a sound. The end step taunts every enemy from
 * GetAllEnemies and gives the caster a defence effect. Durations and rates come from per-level
 * arrays in the skill table. No step here falls back to the default AI early; only the end step
 * resets it.
 */
using UnityEngine;

// skill 00900601 起手

public class Skill_00900601_StartAction : Action
{
    public Skill_00900601_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastTechnique", false);
        blackboard.MarkStartCasting(0.8f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castTechSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900601 生效

public class Skill_00900601_ActiveAction : Action
{
    public Skill_00900601_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.PlayParticle(skillSpecific.s00900601_activeParticle, false);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);
        Ekho.PlaySound(skillSpecific.s00900601_activeSound);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900601 效果, 嘲諷全體敵人, 自己提升防禦一定時間

public class Skill_00900601_EndAction : Action
{
    /// <summary>
    /// Indexes the taunt time, defence time and defence rate arrays, so it must be in range for all
    /// three.
    /// </summary>
    private int m_level;

    public Skill_00900601_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        System.Collections.Generic.List<Unit> targetUnitList = blackboard.GetAllEnemies();

        // Each enemy gets its own hit particle and a taunt effect whose source is the caster.
        foreach (Unit targetUnit in targetUnitList)
        {
            targetUnit.PlayParticle(skillSpecific.s00900601_hitParticle, false);
            targetUnit.AddEffect(new Effect_Taunted((Unit)blackboard, targetUnit, skillSpecific.s00900601_tauntEffectTime[m_level]));
        }

        // The defence effect is added once, after the loop, so the caster gets it even when there
        // are no enemies.
        blackboard.AddEffect(new Effect_Defence((Unit)blackboard, (Unit)blackboard, skillSpecific.s00900601_defenceEffectTime[m_level], skillSpecific.s00900601_defenceRate[m_level]));

        // Needs three or more enemies before ExecuteRandomSlowMotion is called at all.
        if (targetUnitList.Count > 2 && TheStar.ExecuteRandomSlowMotion())
        {
            // 技能台詞提醒
            blackboard.DisplayTechArenaLine();
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
