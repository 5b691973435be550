/*
 * Start and end actions for skill 00900401. The start action marks a 1-second technique cast. The
 * end action restores stamina to every ally by the amount for m_level, plays the hit sound once,
 * sometimes shows an arena line, ends the cast and returns the unit to its default AI.
 */
using UnityEngine;

// skill 00900401 起手

public class Skill_00900401_StartAction : Action
{
    public Skill_00900401_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastTechnique", false);
        blackboard.MarkStartCasting(1.0f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castTechSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900401 效果, 回復我方全體一定量體力

public class Skill_00900401_EndAction : Action
{
    /// <summary>
    /// Indexes s00900401_restoreAmount, so it must lie within that array.
    /// </summary>
    private int m_level;

    public Skill_00900401_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        foreach (Unit ally in blackboard.GetAllAllies())
        {
            // Each ally gets the same amount, with the hit particle on each one.
            ally.TakeSP(skillSpecific.s00900401_restoreAmount[m_level], true, skillSpecific.s00900401_hitParticle);
        }
        Ekho.PlaySound(skillSpecific.s00900401_hitSound);

        // A chance of 0.09, about 9 uses in 100, of showing the line.
        if (Util.RandomBool(0.09f))
        {
            // 技能台詞提醒
            blackboard.DisplayTechArenaLine();
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
