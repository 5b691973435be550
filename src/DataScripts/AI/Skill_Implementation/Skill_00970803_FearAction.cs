/*
 * A fear spell. The start action targets a dangerous enemy, faces it and opens a one-second
 * casting window, or returns to the default AI if there is none. The end action adds a Fear effect
 * to the held target for the level's duration, then closes the window and returns to the default
 * AI.
 */
using UnityEngine;

// skill 00970803 效果, 使目標敵人恐懼逃竄一定時間

public class Skill_00970803_EndAction : Action
{
    private int m_level;

    public Skill_00970803_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            targetUnit.AddEffect(new Effect_Fear((Unit)blackboard, targetUnit, Hermes.GetSkillSpecific().s00970803_effectTime[m_level]));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970803 起手

public class Skill_00970803_StartAction : Action
{
    public Skill_00970803_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // Only dangerous enemies are considered here. A casting enemy gets no priority, unlike the
        // casting-first choice in the 00970601, 00970701 and 00970802 start actions.
        if (blackboard.TargetADangerousEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillB");
            blackboard.PlayParticle("CastSpell", false);
            blackboard.MarkStartCasting(1.0f);
            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_castSpellSE);
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
