/*
 * Skill 00950201. The start action targets a random enemy and moves the caster toward it while
 * playing the jump and cast effects, or returns to the default AI if no enemy is found. The end
 * action deals level-scaled damage to the target and then returns to the default AI.
 */
using UnityEngine;

// skill 00950201 收尾+效果

public class Skill_00950201_EndAction : Action
{
    private int m_level;

    public Skill_00950201_EndAction(int level)
    {
        m_level = level;
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00950201_atkMultiply[m_level], skillSpecific.s00950201_hitParticle, skillSpecific.s00950201_hitSound, Color.magenta);
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00950201 起手

public class Skill_00950201_StartAction : Action
{
    public Skill_00950201_StartAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.iTweenMoveToTargetEnemy(0.38f, 55.0f);

            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayRootAnimation("jump");
            blackboard.PlayParticle("CastMinionSkill", false);
	        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		    Ekho.PlaySound(soundSpecific.m_castMinionSkillSE);
        }
        else
        {
            // No random enemy could be targeted, so the move and the cast effects are skipped.
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
