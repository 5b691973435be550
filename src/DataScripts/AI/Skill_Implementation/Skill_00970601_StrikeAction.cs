/*
 * A dash-and-strike technique in three actions. The start action prefers an enemy that is casting
 * and falls back to a dangerous one; it dashes toward that enemy and plays the cast effects, or
 * returns to the default AI when neither exists. The active action runs only while a target is
 * still held: it faces the target, deals damage scaled by the level's multiplier, interrupts its
 * casting and shakes the arena. The end action only hands control back to the default AI.
 */
using UnityEngine;

// skill 00970601 生效+效果, 重擊目標敵人並打斷其施法

public class Skill_00970601_ActiveAction : Action
{
    private int m_level;

    public Skill_00970601_ActiveAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetUnit() != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            blackboard.FaceTargetEnemy();
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00970601_atkMultiply[m_level], skillSpecific.s00970601_hitParticle, skillSpecific.s00970601_hitSound, Color.magenta);
            // The interrupt call is not tied to the damage, so the hit lands whether or not the
            // target was casting.
            blackboard.InterruptTargetCasting();
            blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970601 結束

public class Skill_00970601_EndAction : Action
{
    public Skill_00970601_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970601 起手

public class Skill_00970601_StartAction : Action
{
    public Skill_00970601_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // 優先選定正在施法的敵人, 否則選定危險的敵人

        if (blackboard.TargetACastingEnemy() || blackboard.TargetADangerousEnemy())
        {
            blackboard.iTweenMoveToTargetEnemy(0.5f, 40.0f);
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastTechnique", false);
            blackboard.PlayParticle(Hermes.GetSkillSpecific().s00970601_startParticle, false);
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
