/*
 * Two actions make up a heal for the ally with the lowest HP percentage. The start action begins
 * the cast without choosing anyone. The ally is only chosen when the end action runs, so it
 * reflects HP at that moment rather than at cast start.
 */
using UnityEngine;

// skill 00951801 起手

public class Skill_00951801_StartAction : Action
{
    public Skill_00951801_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastMinionSkill", false);
        blackboard.MarkStartCasting(1.5f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castMinionSkillSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00951801 效果, 治療血量比例最低的隊友

public class Skill_00951801_EndAction : Action
{
    private int m_level;

    public Skill_00951801_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        Unit allyUnit = blackboard.GetAnAllyWithLowestHPPercent();

        // The heal is Atk times the level's heal rate, truncated to int. For example, Atk 200 and
        // rate 0.5 heal 100. This line dereferences allyUnit directly.
        allyUnit.TakeHeal((int)(blackboard.Atk() * skillSpecific.s00951801_healRate[m_level]), true, skillSpecific.s00951801_hitParticle);
        Ekho.PlaySound(skillSpecific.s00951801_hitSound);

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
