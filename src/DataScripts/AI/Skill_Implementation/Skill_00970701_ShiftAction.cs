/*
 * A combo on one enemy, chosen by the start action: a casting enemy first, else a dangerous one,
 * else control returns to the default AI. The other actions dash to that target, stun it with a
 * random slow motion, hit it and push it back while following, and finish with a jump that deals
 * double damage and tosses it. Each action that uses the target first checks that one is still
 * held. The end action only returns to the default AI.
 */
using UnityEngine;

// skill 00970701 生效, 擊暈目標敵人

public class Skill_00970701_ActiveAction : Action
{
    public Skill_00970701_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            // The stun lasts a fixed 3 seconds and does not depend on m_level.
            targetUnit.AddEffect(new Effect_Stun((Unit)blackboard, targetUnit, 3.0f));
            targetUnit.PlayParticle(Hermes.GetSkillSpecific().s00970701_hitParticle, false);
            TheStar.ExecuteRandomSlowMotion();
            blackboard.FaceTargetEnemy();
        }
        else
        {
            // Without a target the combo is dropped at this step and control goes back to the
            // default AI.
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970701 結束

public class Skill_00970701_EndAction : Action
{
    public Skill_00970701_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970701 持續, 連打並推移目標敵人

public class Skill_00970701_KeepAction : Action
{
    private int m_level;

    public Skill_00970701_KeepAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            // Each hit from this action uses the level's plain multiplier, while the pre-end
            // finisher uses twice that value.
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00970701_atkMultiply[m_level], skillSpecific.s00970701_hitParticle, skillSpecific.s00970701_hitSound, Color.magenta);
            blackboard.FaceTargetEnemy();
            blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);
            blackboard.iTweenMoveToTargetEnemy(0.01f, 40.0f);

            // 目標敵人可被控場時，推移目標並向前跟進

            if (targetUnit.IsInvulnerable() == false && targetUnit.IsResistToCC() == false && blackboard.PushShiftTargetEnemy(2.0f))
            {
                // The && chain calls PushShiftTargetEnemy only for a target that is neither
                // invulnerable nor CC-resistant. ForwardShift runs only when that push reports
                // success, so the caster follows only a target that was actually pushed.
                blackboard.ForwardShift(2.0f);
            }
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970701 衝向目標敵人

public class Skill_00970701_PreActiveAction : Action
{
    public Skill_00970701_PreActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // The dash happens only when a target is held. With none, this step does nothing.
        if (blackboard.TargetUnit() != null)
        {
            blackboard.iTweenMoveToTargetEnemy(0.1f, 40.0f);
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970701 收尾, 跳起把目標敵人擊飛

public class Skill_00970701_PreEndAction : Action
{
    private int m_level;

    public Skill_00970701_PreEndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // The jump animation plays before the target check, so the caster jumps even when no
        // target is held.
        blackboard.PlayRootAnimation("bigJump");

        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

            if (targetUnit.IsInvulnerable() == false && targetUnit.IsResistToCC() == false)
            {
                targetUnit.PlayRootAnimation("toss");
                // The target is moved horizontally in the direction the caster faces, which the
                // caster got from facing the target earlier in the combo.
                targetUnit.iTweenMoveToHorizontalDistance(0.67f, 40.0f, blackboard.Facing());
            }

            blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);
            // The finisher doubles the level multiplier: with s00970701_atkMultiply[m_level] at
            // 1.5 it hits at 3.0. The damage applies even when the target resisted the toss above.
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00970701_atkMultiply[m_level] * 2.0f, string.Empty, skillSpecific.s00970701_finishSound, Color.magenta);
            targetUnit.MountParticle(skillSpecific.s00970701_finishParticle, false);
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970701 起手

public class Skill_00970701_StartAction : Action
{
    public Skill_00970701_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // 優先選定正在施法的敵人, 否則選定危險的敵人

        if (blackboard.TargetACastingEnemy() || blackboard.TargetADangerousEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastTechnique", false);
            blackboard.PlayParticle(Hermes.GetSkillSpecific().s00970701_startParticle, false);
            blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);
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
