/*
 * Two actions make up a team-wide regeneration skill. The start action plays a short SkillB spell
 * cast with no target. The end action gives each ally an Effect_Regenerate lasting the level's
 * time, with a float amount of the caster's Atk times the level's heal rate. For example, Atk 100
 * and rate 0.2 give 20.0. The cast is then closed.
 */
using UnityEngine;

// skill 00970402 效果, 我方全體持續回復一定時間

public class Skill_00970402_EndAction : Action
{
    private int m_level;

    public Skill_00970402_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // Allies are gathered once, when the end action runs; an empty list only skips the
        // effects.
        foreach (Unit ally in blackboard.GetAllAllies())
        {
            ally.AddEffect(new Effect_Regenerate((Unit)blackboard, ally, skillSpecific.s00970402_effectTime[m_level], blackboard.Atk() * skillSpecific.s00970402_healRate[m_level], 1.0f));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970402 起手

public class Skill_00970402_StartAction : Action
{
    public Skill_00970402_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(0.5f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
