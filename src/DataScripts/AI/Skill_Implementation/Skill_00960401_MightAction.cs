/*
 * Two actions make up a team-wide attack buff. The start action plays the spell cast visuals and
 * sound and marks the cast without choosing a target. The end action adds an Effect_Might to every
 * ally, using the level's duration and up-rate, then ends the cast and returns to the default AI.
 */
using UnityEngine;

// skill 00960401 效果, 我方全體攻擊力提升一定時間

public class Skill_00960401_EndAction : Action
{
    private int m_level;

    public Skill_00960401_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // Allies are read once, when the end action runs, so units that join later do not get the
        // buff.
        foreach (Unit ally in blackboard.GetAllAllies())
        {
            ally.AddEffect(new Effect_Might((Unit)blackboard, ally, skillSpecific.s00960401_effectTime[m_level], skillSpecific.s00960401_upRate[m_level]));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00960401 起手

public class Skill_00960401_StartAction : Action
{
    public Skill_00960401_StartAction()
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
