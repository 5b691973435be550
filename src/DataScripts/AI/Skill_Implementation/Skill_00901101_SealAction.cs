/*
 * Skill 00901101 picks a target and casts, then seals the target when the cast completes. The
 * start action first tries to target an enemy with a "seal" effect. If that fails it targets a
 * healthy enemy, and if neither works it returns to the default AI without casting. The end action
 * applies Effect_Seal to the current target, then marks casting ended and returns to the default
 * AI even when there is no target.
 */
using UnityEngine;

// skill 00901101 效果, 封印敌人一定時間

public class Skill_00901101_EndAction : Action
{
    private int m_level;

    public Skill_00901101_EndAction(int level)
    {
        m_level = level;
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

            if (targetUnit.IsResistToCC())
            {
                // When IsResistToCC is true the seal lasts one sixth as long: a level time of 3.0
                // gives 0.5 seconds.
                targetUnit.AddEffect(new Effect_Seal((Unit)blackboard, targetUnit, skillSpecific.s00901101_effectTime[m_level] / 6.0f));
            }
            else
            {
                targetUnit.AddEffect(new Effect_Seal((Unit)blackboard, targetUnit, skillSpecific.s00901101_effectTime[m_level]));
            }

            if (Util.RandomBool(0.09f))
            {
                // 技能台詞提醒
                // 出現機率不要干擾太勤

                blackboard.DisplayTechArenaLine();
            }
        }

        // Runs even when there is no target, so the casting mark set by the start action is
        // cleared either way.
        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();
        
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901101 起手

public class Skill_00901101_StartAction : Action
{
    public Skill_00901101_StartAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        // 使用 00901101 前，檢查目標敵人是否被封印過

        if (blackboard.TargetAnEnemyWithEffect("seal") == false)
        {
            if (blackboard.TargetAHealthyEnemy())
            {
	            blackboard.FaceTargetEnemy();
	            blackboard.PlayUnitAnimation("SkillA");
	            blackboard.PlayParticle("CastTechnique", false);
	            blackboard.MarkStartCasting(1.0f);
	            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		        Ekho.PlaySound(soundSpecific.m_castTechSE);
            }
            else
            {
                // No enemy could be targeted, so MarkStartCasting and the cast effects are
                // skipped.
                blackboard.SwitchToDefaultAI();
            }
        }
        else
        {
	        blackboard.FaceTargetEnemy();
	        blackboard.PlayUnitAnimation("SkillA");
	        blackboard.PlayParticle("CastTechnique", false);
	        blackboard.MarkStartCasting(1.0f);
	        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		    Ekho.PlaySound(soundSpecific.m_castTechSE);
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
