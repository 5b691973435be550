/*
 * Two actions make up a fear skill. The start action targets a random enemy and begins a short
 * cast. The end action adds an Effect_Fear to that target for the level's duration. Unlike most
 * end actions, this one plays no hit particle or hit sound; it only adds the effect and closes the
 * cast.
 */
using UnityEngine;

// skill 00952101 起手

public class Skill_00952101_StartAction : Action
{
    public Skill_00952101_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // Without a random enemy there is nothing to fear, so the default AI resumes and no cast
        // is marked.
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastMinionSkill", false);
            blackboard.MarkStartCasting(0.4f);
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

// skill 00952101 效果, 使目標敵人恐懼一定時間

public class Skill_00952101_EndAction : Action
{
    private int m_level;

    public Skill_00952101_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            // The effect's source is the caster, and its target is the unit the blackboard held
            // when the cast ended.
            targetUnit.AddEffect(new Effect_Fear((Unit)blackboard, targetUnit, skillSpecific.s00952101_effectTime[m_level]));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
