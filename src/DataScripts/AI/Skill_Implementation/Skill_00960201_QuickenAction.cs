/*
 * Two actions make up a team-wide move-speed buff. The start action plays the spell cast visuals
 * and sound and marks the cast. The end action adds an Effect_Quicken to each ally, using the
 * level's duration and speed-up rate, then ends the cast and returns to the default AI.
 */
using UnityEngine;

// skill 00960201 效果, 我方全體移動速度提升一定時間

public class Skill_00960201_EndAction : Action
{
    private int m_level;

    public Skill_00960201_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // GetAllAllies is evaluated once, so only units in that list at cast end receive the buff.
        foreach (Unit ally in blackboard.GetAllAllies())
        {
            ally.AddEffect(new Effect_Quicken((Unit)blackboard, ally, skillSpecific.s00960201_effectTime[m_level], skillSpecific.s00960201_movSpdUpRate[m_level]));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00960201 起手

public class Skill_00960201_StartAction : Action
{
    public Skill_00960201_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(0.9f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
