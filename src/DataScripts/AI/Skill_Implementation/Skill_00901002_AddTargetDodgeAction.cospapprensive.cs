using UnityEngine;

// skill 00901002 起手

public class Skill_00901002_StartAction : Action
{
    public Skill_00901002_StartAction()
    {
    }
	
	protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
	{
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.PlayParticle("00901002_Active", true);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
