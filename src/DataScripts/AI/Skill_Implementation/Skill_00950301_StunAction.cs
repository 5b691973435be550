/*
 * Skill 00950301. The start action targets a random enemy and moves toward it with cast effects,
 * or returns to the default AI. The end action damages and stuns the target for a level-dependent
 * time if one exists, and returns to the default AI in either case.
 */
using UnityEngine;

// skill 00950301 收尾+效果+持續

public class Skill_00950301_EndAction : Action
{
    private int m_level;

    public Skill_00950301_EndAction(int level)
    {
        m_level = level;
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00950301_atkMultiply[m_level], skillSpecific.s00950301_hitParticle, skillSpecific.s00950301_hitSound, Color.magenta);
            // The stun length is read from the level's entry in the effect-time array. Unlike the
            // seal skill, IsResistToCC does not shorten it.
            targetUnit.AddEffect(new Effect_Stun((Unit)blackboard, targetUnit, skillSpecific.s00950301_effectTime[m_level]));
        }

        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00950301 起手

public class Skill_00950301_StartAction : Action
{
    public Skill_00950301_StartAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.iTweenMoveToTargetEnemy(0.3f, 40.0f);
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastMinionSkill", false);
	        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		    Ekho.PlaySound(soundSpecific.m_castMinionSkillSE);
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
