/*
 * Two actions make up a life-drain skill. The start action targets a random enemy and begins a
 * long SkillB cast with an extra active particle. The end action damages that target by a level
 * multiplier and then heals the caster. The heal depends only on the caster's own Atk, not on the
 * damage dealt.
 */
using UnityEngine;

// skill 00960302 效果, 吸取目標敵人生命: 造成傷害並治療自己

public class Skill_00960302_EndAction : Action
{
    private int m_level;

    public Skill_00960302_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // If the target is gone, neither the damage nor the self-heal happens.
        if (blackboard.TargetUnit() != null)
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00960302_atkMultiply[m_level], skillSpecific.s00960302_hitParticle, skillSpecific.s00960302_hitSound, Color.blue);
            // The self-heal is Atk times healMultiply, truncated to int. For example, Atk 90 and
            // multiplier 0.5 heal 45, whatever damage was dealt above.
            blackboard.TakeHeal((int)(blackboard.Atk() * skillSpecific.s00960302_healMultiply[m_level]), true, string.Empty);
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00960302 起手

public class Skill_00960302_StartAction : Action
{
    public Skill_00960302_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // If no enemy can be targeted, the default AI resumes and none of the cast effects play.
        if (blackboard.TargetARandomEnemy())
        {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillB");
            blackboard.PlayParticle("CastSpell", false);
            blackboard.PlayParticle(skillSpecific.s00960302_activeParticle, false);
            blackboard.MarkStartCasting(2.5f);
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
