/*
 * Runs a minion single-target hit in two steps. The start step picks a random enemy and opens a
 * cast, or falls back to the default AI when none is found. The end step damages that target with
 * the level's multiplier, then closes the cast and resets the AI. No arena line is shown.
 */
using UnityEngine;

// skill 00950601 起手

public class Skill_00950601_StartAction : Action
{
    public Skill_00950601_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastMinionSkill", false);
            blackboard.MarkStartCasting(0.6f);
            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_castMinionSkillSE);
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00950601 效果, 單體傷害

public class Skill_00950601_EndAction : Action
{
    /// <summary>
    /// Indexes s00950601_atkMultiply.
    /// </summary>
    private int m_level;

    public Skill_00950601_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // The damage goes to the target chosen at start, using its own particle and sound.
        blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00950601_atkMultiply[m_level], skillSpecific.s00950601_hitParticle, skillSpecific.s00950601_hitSound, Color.magenta);

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
