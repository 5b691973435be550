/*
 * Two actions make up a team-wide attack debuff on enemies. The start action plays a short spell
 * cast with no target. The end action adds an Effect_Weaken to every enemy returned by
 * GetAllEnemies, using the level's duration and reduce rate, then ends the cast and returns to the
 * default AI.
 */
using UnityEngine;

// skill 00970301 效果, 削弱敵方全體攻擊力一定時間

public class Skill_00970301_EndAction : Action
{
    private int m_level;

    public Skill_00970301_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // Enemies are read once; an empty list adds no effects, but the cast is still closed.
        foreach (Unit targetUnit in blackboard.GetAllEnemies())
        {
            targetUnit.AddEffect(new Effect_Weaken((Unit)blackboard, targetUnit, skillSpecific.s00970301_effectTime[m_level], skillSpecific.s00970301_reduceRate[m_level]));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970301 起手

public class Skill_00970301_StartAction : Action
{
    public Skill_00970301_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(0.5f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
