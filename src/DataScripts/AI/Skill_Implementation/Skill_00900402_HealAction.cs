/*
 * Start and end actions for skill 00900402. The start action marks a 1-second spell cast. The end
 * action heals the ally with the lowest HP percentage, plays the hit sound, sometimes shows a
 * spell line, ends the cast and switches back to the default AI.
 */
using UnityEngine;

// skill 00900402 起手

public class Skill_00900402_StartAction : Action
{
    public Skill_00900402_StartAction()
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

// skill 00900402 效果, 治療血量比例最低的隊友

public class Skill_00900402_EndAction : Action
{
    /// <summary>
    /// Indexes s00900402_healRate, so it must lie within that array.
    /// </summary>
    private int m_level;

    public Skill_00900402_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        Unit allyUnit = blackboard.GetAnAllyWithLowestHPPercent();

        // The heal is the caster's Atk times the rate for the level, truncated to an int; for
        // example, Atk 120 and rate 0.35 give 42.
        allyUnit.TakeHeal((int)(blackboard.Atk() * skillSpecific.s00900402_healRate[m_level]), true, skillSpecific.s00900402_hitParticle);
        Ekho.PlaySound(skillSpecific.s00900402_hitSound);

        // A chance of 0.09, about 9 casts in 100, of showing the line.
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
