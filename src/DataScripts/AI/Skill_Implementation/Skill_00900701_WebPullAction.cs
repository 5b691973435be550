/*
 * Runs a web-pull skill in four steps. The start step picks a dangerous enemy and opens a short
 * cast. The active step hits that enemy, pulls it close when it can be controlled, and adds web
 * and taunt effects. The keep step keeps facing the target. The end step closes the cast and
 * resets the AI. Start, active and keep fall back to the default AI when the target is missing.
 * Only the active step takes a level, so its damage and durations are fixed when it is
 * constructed.
 */
using UnityEngine;

// skill 00900701 起手

public class Skill_00900701_StartAction : Action
{
    public Skill_00900701_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetADangerousEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastTechnique", false);
            blackboard.MarkStartCasting(0.3f);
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

// skill 00900701 生效+效果, 以網纏住目標敵人拉到面前並嘲諷

public class Skill_00900701_ActiveAction : Action
{
    /// <summary>
    /// Indexes atkMultiply, webEffectTime and tauntEffectTime of skill 00900701.
    /// </summary>
    private int m_level;

    public Skill_00900701_ActiveAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // The target is read once and reused, so the null check, the pull test and both effects
        // all refer to the same unit.
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            // Damage comes before the pull test. An invulnerable or crowd-control-resistant target
            // still takes it, and still gets the web and taunt effects.
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00900701_atkMultiply[m_level], string.Empty, skillSpecific.s00900701_hitSound, Color.yellow);

            // 目標敵人可被控場時，拉到自己面前

            if (targetUnit.IsInvulnerable() == false && targetUnit.IsResistToCC() == false)
            {
                // Runs only when both checks are false. If either one is true, the target stays
                // where it is.
                blackboard.iTweenMoveTargetEnemyToMe(0.3f, 40.0f);
            }

            targetUnit.AddEffect(new Effect_Web((Unit)blackboard, targetUnit, skillSpecific.s00900701_webEffectTime[m_level]));
            targetUnit.AddEffect(new Effect_Taunted((Unit)blackboard, targetUnit, skillSpecific.s00900701_tauntEffectTime[m_level]));

            // This roll has no hit-count condition, unlike the area skills.
            if (TheStar.ExecuteRandomSlowMotion())
            {
                // 技能台詞提醒
                blackboard.DisplayTechArenaLine();
            }
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900701 持續, 拉扯期間一直面向目標, 目標消失就收手

public class Skill_00900701_KeepAction : Action
{
    public Skill_00900701_KeepAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // Losing the current target ends the skill early through the default AI.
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

// skill 00900701 結束

public class Skill_00900701_EndAction : Action
{
    public Skill_00900701_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // Closes the cast opened in the start step, then resets the AI.
        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
