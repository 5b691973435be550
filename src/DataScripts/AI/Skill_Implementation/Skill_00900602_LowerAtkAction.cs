/*
 * Runs an area debuff centred on the caster. The start step opens a cast without picking a target.
 * The active step plays a particle, an arena quake and a sound. The end step damages every enemy
 * within range of the caster's position and lowers their attack for a time. Damage, duration and
 * lower rate are read from per-level arrays using the level given to the end step.
 */
using UnityEngine;

// skill 00900602 起手

public class Skill_00900602_StartAction : Action
{
    public Skill_00900602_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(1.1f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900602 生效

public class Skill_00900602_ActiveAction : Action
{
    public Skill_00900602_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.PlayParticle(skillSpecific.s00900602_activeParticle, false);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);
        Ekho.PlaySound(skillSpecific.s00900602_activeSound);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900602 效果, 傷害自己周圍的敵人並降低其攻擊力一定時間

public class Skill_00900602_EndAction : Action
{
    /// <summary>
    /// Indexes atkMultiply, effectTime and atkLowerRate of skill 00900602, so it must be valid for
    /// all three.
    /// </summary>
    private int m_level;

    public Skill_00900602_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // The range is centred on the caster's current position, not on a target, which is why
        // this skill needs no target selection.
        System.Collections.Generic.List<Unit> targetUnitList = blackboard.GetEnemiesInPositionRange(blackboard.CurrentPosition(), skillSpecific.s00900602_range);

        foreach (Unit targetUnit in targetUnitList)
        {
            // The damage is truncated to int. For example, Atk 105 with a multiplier of 1.5 gives
            // 157.5, which becomes 157. The per-hit particle and sound arguments are empty
            // strings.
            targetUnit.TakeSkillDamage((int)(blackboard.Atk() * skillSpecific.s00900602_atkMultiply[m_level]), Color.blue, true, string.Empty, string.Empty, blackboard.UnitAggroRate(), (Unit)blackboard);
            targetUnit.AddEffect(new Effect_LowerAtk((Unit)blackboard, targetUnit, skillSpecific.s00900602_effectTime[m_level], skillSpecific.s00900602_atkLowerRate[m_level]));
        }
        // A single hit sound plays after the loop, whether or not any enemy was in range.
        Ekho.PlaySound(skillSpecific.s00900602_hitSound);

        // Needs three or more enemies in range before ExecuteRandomSlowMotion is called.
        if (targetUnitList.Count > 2 && TheStar.ExecuteRandomSlowMotion())
        {
            // 法術台詞提醒
            blackboard.DisplaySpellArenaLine();
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
