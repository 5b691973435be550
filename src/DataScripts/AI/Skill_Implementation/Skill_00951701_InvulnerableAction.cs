/*
 * Two actions make up a self-invulnerability skill. The start action needs no target: it always
 * plays the cast animation, particle and sound and marks the cast. The end action adds an
 * Effect_Invulnerable to the caster for the level's duration, then ends the cast and returns to
 * the default AI.
 */
using UnityEngine;

// skill 00951701 起手

public class Skill_00951701_StartAction : Action
{
    public Skill_00951701_StartAction()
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

// skill 00951701 效果, 自己一定時間內無敵

public class Skill_00951701_EndAction : Action
{
    private int m_level;

    public Skill_00951701_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // The effect is added to the blackboard itself, which is also cast to Unit as the effect's
        // source.
        blackboard.AddEffect(new Effect_Invulnerable((Unit)blackboard, skillSpecific.s00951701_effectTime[m_level]));

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
