/*
 * Two actions make up a web skill. The start action targets a random enemy, faces it and begins
 * the cast. The end action plays the hit particle on that target, adds an Effect_Web lasting the
 * level's time, and plays the hit sound. If there is no target, the end action only closes the
 * cast and returns to the default AI.
 */
using UnityEngine;

// skill 00951901 起手

public class Skill_00951901_StartAction : Action
{
    public Skill_00951901_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // A failed target pick skips all cast visuals and goes straight back to the default AI.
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

// skill 00951901 效果, 以網纏住目標敵人一定時間

public class Skill_00951901_EndAction : Action
{
    private int m_level;

    public Skill_00951901_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            // PlayParticleOnTarget is called on the blackboard, so it works from the blackboard's
            // current target rather than from the local targetUnit reference.
            blackboard.PlayParticleOnTarget(skillSpecific.s00951901_hitParticle);
            targetUnit.AddEffect(new Effect_Web((Unit)blackboard, targetUnit, skillSpecific.s00951901_effectTime[m_level]));
            Ekho.PlaySound(skillSpecific.s00951901_hitSound);
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
