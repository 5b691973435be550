/*
 * Two actions make up a team-wide regeneration skill. The start action needs no target and always
 * begins the cast. The end action adds an Effect_Regenerate to every unit returned by
 * GetAllAllies. Each effect is sized from the caster's Atk and the level's heal rate and lasts the
 * level's time.
 */
using UnityEngine;

// skill 00952201 起手

public class Skill_00952201_StartAction : Action
{
    public Skill_00952201_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastMinionSkill", false);
        blackboard.MarkStartCasting(1.0f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castMinionSkillSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00952201 效果, 我方全體一定時間內持續回復生命

public class Skill_00952201_EndAction : Action
{
    private int m_level;

    public Skill_00952201_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // An empty ally list adds no effects, but the cast is still ended below.
        foreach (Unit ally in blackboard.GetAllAllies())
        {
            // The amount is passed as an untruncated float, Atk times healRate; for example, Atk
            // 150 and rate 0.1 give 15.0. The last argument is fixed at 1.0f.
            ally.AddEffect(new Effect_Regenerate((Unit)blackboard, ally, skillSpecific.s00952201_effectTime[m_level], blackboard.Atk() * skillSpecific.s00952201_healRate[m_level], 1.0f));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
