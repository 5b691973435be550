/*
 * Skill 00901202. The start action plays the spell animation and particles, marks a 1-second cast
 * and plays the cast sound. The active action hits every enemy within range 70 of the caster. The
 * end action clears the cast mark and returns to the default AI.
 */
using UnityEngine;

// skill 00901202 生效+效果

public class Skill_00901202_ActiveAction : Action
{
    private int m_level;

    public Skill_00901202_ActiveAction(int level)
    {
        m_level = level;
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // The range is measured from the caster's position at the moment this action runs.
        System.Collections.Generic.List<Unit> targetUnitList = blackboard.GetEnemiesInPositionRange(blackboard.CurrentPosition(), 70.0f);

        foreach (Unit targetUnit in targetUnitList)
        {
            // 暫時浮在空中

            targetUnit.PlayRootAnimation("bigJump");
            // Each hit enemy is stunned for 0.6 seconds whether or not IsResistToCC is true; only
            // the push below checks IsResistToCC.
            targetUnit.AddEffect(new Effect_Stun((Unit)blackboard, targetUnit, 0.6f));

            // 如可移動， 朝自己相反方向移形

            if (targetUnit.IsResistToCC() == false)
            {
                // The push direction is chosen from x positions: a caster at x 5 and an enemy at x
                // 2 sends the enemy Left, away from the caster. Equal x sends it Right.
                if (blackboard.CurrentPosition().x > targetUnit.CurrentPosition().x)
                {
                    targetUnit.iTweenMoveToHorizontalDistance(0.42f, 40.0f, UnitDefine.UnitFacing.Left);
                }
                else
                {
                    targetUnit.iTweenMoveToHorizontalDistance(0.42f, 40.0f, UnitDefine.UnitFacing.Right);
                }
            }

            // Damage is truncated toward zero: Atk 55 with a multiplier of 1.5 gives 82.5, which
            // is dealt as 82.
            targetUnit.TakeSkillDamage((int)(blackboard.Atk() * skillSpecific.s00901202_atkMultiply[m_level]), Color.blue, true, string.Empty, string.Empty, blackboard.UnitAggroRate(), (Unit)blackboard);
        }

        // Needs three or more enemies in the list. Because && short-circuits,
        // ExecuteRandomSlowMotion is called only when that count holds.
        if (targetUnitList.Count > 2 && TheStar.ExecuteRandomSlowMotion())
        {
            // 法術台詞提醒

            blackboard.DisplaySpellArenaLine();
        }

        blackboard.PlayParticle(skillSpecific.s00901202_activeParticle, false);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);
        Ekho.PlaySound(skillSpecific.s00901202_hitSound);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901202 結束

public class Skill_00901202_EndAction : Action
{
    public Skill_00901202_EndAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();
        
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901202 起手

public class Skill_00901202_StartAction : Action
{
    public Skill_00901202_StartAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.PlayParticle(skillSpecific.s00901202_startParticle, false);
        blackboard.MarkStartCasting(1.0f);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);

        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
