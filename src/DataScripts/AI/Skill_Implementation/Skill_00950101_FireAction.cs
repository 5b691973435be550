/*
 * Skill 00950101 in three actions. The start action plays the cast animation, particle and sound
 * if there is a current target enemy, and otherwise returns to the default AI. The fire action
 * deals level-scaled damage to the target and launches an "arrow" projectile. The end action only
 * returns to the default AI.
 */
using UnityEngine;

// skill 00950101 結束

public class Skill_00950101_EndAction : Action
{
    public Skill_00950101_EndAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        blackboard.SwitchToDefaultAI();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00950101 生效+效果, 單體發射箭矢

public class Skill_00950101_FireAction : Action
{
    private int m_level;

    public Skill_00950101_FireAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // Damage is requested before the projectile call, in the same tick, with the multiplier
        // taken at the level index.
        blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00950101_atkMultiply[m_level], skillSpecific.s00950101_hitParticle, skillSpecific.s00950101_hitSound, Color.magenta);
        blackboard.FireProjectileToTarget("arrow", false);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00950101 起手

public class Skill_00950101_StartAction : Action
{
    public Skill_00950101_StartAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        if (blackboard.HasACurrentTargetEnemy())
        {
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
