/*
 * Four actions make up a web-and-pull skill. The start action targets a dangerous enemy and plays
 * the technique cast. The active action damages that enemy, webs it, and pulls it toward the
 * caster when it is neither invulnerable nor CC-resistant. The keep action keeps facing the target
 * and falls back to the default AI once there is none. The end action only returns to the default
 * AI. No action in this skill calls MarkStartCasting or MarkEndCasting.
 */
using UnityEngine;

// skill 00970101 生效+效果, 以蛛網困住目標敵人並拉到身前

public class Skill_00970101_ActiveAction : Action
{
    /// <summary>
    /// Only the active action is level-dependent; it reads the level's damage multiplier and web
    /// duration.
    /// </summary>
    private int m_level;

    public Skill_00970101_ActiveAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00970101_atkMultiply[m_level], string.Empty, skillSpecific.s00970101_hitSound, Color.magenta);
            targetUnit.AddEffect(new Effect_Web((Unit)blackboard, targetUnit, skillSpecific.s00970101_webEffectTime[m_level]));

            // Invulnerable or CC-resistant targets still receive the damage call and the
            // Effect_Web, but they are not moved.
            if (targetUnit.IsInvulnerable() == false && targetUnit.IsResistToCC() == false)
            {
                blackboard.iTweenMoveTargetEnemyToMe(0.3f, 40.0f);
            }
        }
        else
        {
            // Without a target, the active action drops straight to the default AI and deals no
            // damage.
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970101 結束

public class Skill_00970101_EndAction : Action
{
    public Skill_00970101_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970101 持續, 盯住被拉過來的目標, 目標消失就收手

public class Skill_00970101_KeepAction : Action
{
    public Skill_00970101_KeepAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // This uses HasACurrentTargetEnemy instead of a TargetUnit null check, so losing the
        // target ends the skill early.
        if (blackboard.HasACurrentTargetEnemy())
        {
            blackboard.FaceTargetEnemy();
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970101 起手

public class Skill_00970101_StartAction : Action
{
    public Skill_00970101_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // Unlike most skills in this set, this one targets a dangerous enemy rather than a random
        // one.
        if (blackboard.TargetADangerousEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastTechnique", false);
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
