/*
 * A mana-burn spell in two actions. The start action targets a random enemy and opens a 1.5-second
 * casting window, or returns to the default AI if no enemy is found. The end action burns the held
 * target's mana, closes the window and returns to the default AI.
 */
using UnityEngine;

// skill 00970502 效果, 燃燒目標敵人的法力

public class Skill_00970502_EndAction : Action
{
    private int m_level;

    public Skill_00970502_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            // The burn amount is the caster's attack times the level's burn rate, truncated toward
            // zero by the int cast: attack 120 at rate 0.35 burns 42.
            targetUnit.BurnMP((int)(blackboard.Atk() * skillSpecific.s00970502_burnRate[m_level]), true, skillSpecific.s00970502_hitParticle);
            Ekho.PlaySound(skillSpecific.s00970502_hitSound);
        }

        // This runs even when the target is gone, so the casting window opened by the start action
        // is closed whether or not mana was burned.
        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970502 起手

public class Skill_00970502_StartAction : Action
{
    public Skill_00970502_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillB");
            blackboard.PlayParticle("CastSpell", false);
            blackboard.MarkStartCasting(1.5f);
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
