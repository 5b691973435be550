/*
 * A summon spell split into three actions. The start action plays the cast effects and opens a
 * one-second casting window. The active action summons a unit of a random ally's type at the level
 * from s00970703_unitLevel, shakes the arena and closes the casting window. The end action only
 * returns to the default AI.
 */
using UnityEngine;

// skill 00970703 生效, 召喚一名同伴同類的援軍

public class Skill_00970703_ActiveAction : Action
{
    private int m_level;

    public Skill_00970703_ActiveAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.SummonUnit(blackboard.GetARandomAlly().UnitData().m_ID, Hermes.GetSkillSpecific().s00970703_unitLevel[m_level]);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);
        // The casting window is closed here in the active step, which leaves the end action with
        // only the return to the default AI.
        blackboard.MarkEndCasting();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970703 結束

public class Skill_00970703_EndAction : Action
{
    public Skill_00970703_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970703 起手

public class Skill_00970703_StartAction : Action
{
    public Skill_00970703_StartAction()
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
