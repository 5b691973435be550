/*
 * Two actions make up a summon spell. The start action plays the cast animation, particle and
 * sound and opens a one-second casting window. The end action summons a unit of the same type as a
 * random ally, at the level read from s00970403_unitLevel for m_level, then closes the casting
 * window and returns to the default AI.
 */
using UnityEngine;

// skill 00970403 效果, 召喚一名同伴同類的援軍

public class Skill_00970403_EndAction : Action
{
    private int m_level;

    public Skill_00970403_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.SummonUnit(blackboard.GetARandomAlly().UnitData().m_ID, Hermes.GetSkillSpecific().s00970403_unitLevel[m_level]);

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970403 起手

public class Skill_00970403_StartAction : Action
{
    public Skill_00970403_StartAction()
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
