/*
 * Skill 00901102. The start action plays the spell animation, particle and sound and marks a
 * 1-second cast. The end action gives every ally from GetAllAllies an Effect_Regenerate, then
 * clears the cast mark and returns to the default AI.
 */
using UnityEngine;

// skill 00901102 效果, 治療我方全體一定量治療

public class Skill_00901102_EndAction : Action
{
    private int m_level;

    public Skill_00901102_EndAction(int level)
    {
        m_level = level;
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
		System.Collections.Generic.List<Unit> allyList = blackboard.GetAllAllies();

        foreach (Unit ally in allyList)
        {
            // The heal amount scales with the caster's attack: Atk 100 with a level heal rate of
            // 0.2 passes 20 as the amount. The duration also comes from the level index.
            ally.AddEffect(new Effect_Regenerate((Unit)blackboard, ally, skillSpecific.s00901102_effectTime[m_level], blackboard.Atk() * skillSpecific.s00901102_healRate[m_level], 1.0f));
        }
        
        // The arena line is shown with a probability of 0.09 per cast.
        if (Util.RandomBool(0.09f))
        {
            // 法術台詞提醒
            // 出現機率不要干擾太勤

	        blackboard.DisplaySpellArenaLine();
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00901102 起手

public class Skill_00901102_StartAction : Action
{
    public Skill_00901102_StartAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(1.0f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
