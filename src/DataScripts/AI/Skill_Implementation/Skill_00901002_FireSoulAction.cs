/*
 * Two actions for skill 00901002. The start action plays the cast animation, particles and sound.
 * The end action gives one random ally an Effect_FireSoul, whose duration and two rate values are
 * read from SkillSpecific arrays at the action's level index.
 */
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

// skill 00901002 效果, 隨機一名隊友一定時間內提升移動及攻擊速度

public class Skill_00901002_EndAction : Action
{
    private int m_level;

    public Skill_00901002_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        Unit allyUnit = blackboard.GetARandomAlly();

        // m_level indexes the SkillSpecific arrays directly, so it must be a valid index into all
        // three of them.
        allyUnit.AddEffect(new Effect_FireSoul((Unit)blackboard, allyUnit, skillSpecific.s00901002_effectTime[m_level], skillSpecific.s00901002_movSpdUpRate[m_level], skillSpecific.s00901002_aSpdUpRate[m_level]));
        Ekho.PlaySound(skillSpecific.s00901002_hitSound);

        // The arena line is shown with a probability of 0.09 on each use.
        if (Util.RandomBool(0.09f))
        {
            // 法術台詞提醒
            blackboard.DisplaySpellArenaLine();
        }

        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
