/*
 * Runs a team heal in two steps. The start step opens a cast with no target check. The end step
 * plays a particle, heals every ally from GetAllAllies by an amount taken from the caster's Atk,
 * then may show a line, closes the cast and resets the AI.
 */
using UnityEngine;

// skill 00900802 起手

public class Skill_00900802_StartAction : Action
{
    public Skill_00900802_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(1.5f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900802 效果, 治療我方全體

public class Skill_00900802_EndAction : Action
{
    /// <summary>
    /// Indexes s00900802_healRate.
    /// </summary>
    private int m_level;

    public Skill_00900802_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.PlayParticle(skillSpecific.s00900802_activeParticle, false);

        foreach (Unit ally in blackboard.GetAllAllies())
        {
            // The heal is the caster's Atk times the level rate, truncated. For example, Atk 150
            // at 0.35 gives 52.5, so 52.
            ally.TakeHeal((int)(blackboard.Atk() * skillSpecific.s00900802_healRate[m_level]), true, skillSpecific.s00900802_hitParticle);
        }
        // One sound plays for the whole heal, even when GetAllAllies returns no one.
        Ekho.PlaySound(skillSpecific.s00900802_hitSound);

        if (Util.RandomBool(0.09f))
        {
            // 法術台詞提醒
            blackboard.DisplaySpellArenaLine();
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
