/*
 * Six actions for skill 00901201 that act on the blackboard's current target. The start action
 * targets a casting enemy, else a dangerous one, and plays the opening effects; if neither is
 * found it returns to the default AI. The other actions move toward the target, stun it, deal
 * level-scaled damage with pushes and a final doubled hit, and the end action returns to the
 * default AI. They share no fields: each reads the target from the blackboard anew, and several
 * fall back to the default AI when it is null.
 */
using UnityEngine;

// skill 00901201 生效

public class Skill_00901201_ActiveAction : Action
{
    public Skill_00901201_ActiveAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        Unit targetUnit = blackboard.TargetUnit();
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        if (targetUnit != null)
        {
            // The stun length is fixed at 3.0 seconds here and does not depend on the level.
            targetUnit.AddEffect(new Effect_Stun((Unit)blackboard, targetUnit, 3.0f));
            targetUnit.PlayParticle(skillSpecific.s00901201_hitParticle, false);
            
            // The line is displayed only on ticks where ExecuteRandomSlowMotion returns true.
            if (TheStar.ExecuteRandomSlowMotion())
            {
                // 技能台詞提醒

                blackboard.DisplayTechArenaLine();
            }

            blackboard.FaceTargetEnemy();
        }
        else
        {
            // Without a target, control returns to the default AI instead of stunning.
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901201 結束

public class Skill_00901201_EndAction : Action
{
    public Skill_00901201_EndAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        // Only hands control back. It does not call MarkEndCasting, and no action for this skill
        // calls MarkStartCasting.
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901201 持續

public class Skill_00901201_KeepAction : Action
{
    private int m_level;

    public Skill_00901201_KeepAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        Unit targetUnit = blackboard.TargetUnit();
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        if (targetUnit != null)
        {
            // Each call deals one hit at the level's attack multiplier, so the total damage
            // depends on how many times this action is ticked.
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00901201_atkMultiply[m_level], skillSpecific.s00901201_hitParticle, skillSpecific.s00901201_hitSound, Color.yellow);

            blackboard.FaceTargetEnemy();
            blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);

            // 自己往目標敵人極小幅度移動

            blackboard.iTweenMoveToTargetEnemy(0.01f, 40.0f);

            // 目標敵人可被控場時，推移目標並向前跟進
            
            if (targetUnit.IsInvulnerable() == false && targetUnit.IsResistToCC() == false)
            {
                // The caster shifts forward only if the push succeeded. A target that is
                // invulnerable, or for which IsResistToCC is true, is neither pushed nor followed.
                if (blackboard.PushShiftTargetEnemy(2.0f))
                {
                    blackboard.ForwardShift(2.0f);
                }
            }
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901201 炸

public class Skill_00901201_PreActiveAction : Action
{
    public Skill_00901201_PreActiveAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            // 自己往目標敵人小幅度移動(iTween)

            blackboard.iTweenMoveToTargetEnemy(0.1f, 40.0f);
            // The slow-motion result is ignored here, unlike in the active action, where it gates
            // the arena line.
            TheStar.ExecuteRandomSlowMotion();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901201 收尾

public class Skill_00901201_PreEndAction : Action
{
    private int m_level;

    public Skill_00901201_PreEndAction(int level)
    {
        m_level = level;
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        // 自己跳高
        
        blackboard.PlayRootAnimation("bigJump");

        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

            // 目標敵人身體往前移形(iTween大幅度移動)

            if (targetUnit.IsInvulnerable() == false && targetUnit.IsResistToCC() == false)
            {
                targetUnit.PlayRootAnimation("toss");
                // The direction comes from the caster's Facing, not from relative positions as in
                // skill 00901202.
                targetUnit.iTweenMoveToHorizontalDistance(0.67f, 40.0f, blackboard.Facing());
            }

            blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);

            // The finishing hit uses twice the level multiplier and no hit particle, so a
            // multiplier of 1.5 becomes 3.0.
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00901201_atkMultiply[m_level] * 2.0f, string.Empty, skillSpecific.s00901201_finishSound, Color.yellow);
            
            // ExecuteRandomSlowMotion is called twice around the particle mount, and both results
            // are discarded.
            TheStar.ExecuteRandomSlowMotion();

            targetUnit.MountParticle(skillSpecific.s00901201_finishParticle, false);

            TheStar.ExecuteRandomSlowMotion();
        }
        
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901201 起手

public class Skill_00901201_StartAction : Action
{
    public Skill_00901201_StartAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        // 優先選定正在施法的敵人

        if (blackboard.TargetACastingEnemy() == false)
        {
            // 否則選定危險的敵人

            if (blackboard.TargetADangerousEnemy())
            {
                // Reached only when TargetACastingEnemy failed and TargetADangerousEnemy
                // succeeded. The outer else branch plays the same effects for a casting target.
                blackboard.FaceTargetEnemy();
                blackboard.PlayUnitAnimation("SkillA");
                blackboard.PlayParticle("CastTechnique", false);

                SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
                blackboard.PlayParticle(skillSpecific.s00901201_startParticle, false);
                blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);
	            
	            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		        Ekho.PlaySound(soundSpecific.m_castTechSE);
            }
            else
            {
                // No casting or dangerous enemy was found, so nothing is played and control
                // returns to the default AI.
                blackboard.SwitchToDefaultAI();
            }
        }
        else
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastTechnique", false);

            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            blackboard.PlayParticle(skillSpecific.s00901201_startParticle, false);
            blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);

            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_castTechSE);
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
