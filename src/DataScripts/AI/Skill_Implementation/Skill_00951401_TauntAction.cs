/*
 * Two actions make up a taunt skill. The start action picks a random enemy and begins the cast.
 * The end action damages that target by a level-based Atk multiplier and adds an Effect_Taunted,
 * with the caster as its source, for the level's duration. If the target has vanished, neither
 * step happens, but the cast is still closed.
 */
using UnityEngine;

// skill 00951401 起手

public class Skill_00951401_StartAction : Action
{
    public Skill_00951401_StartAction()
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

// skill 00951401 效果, 單體傷害並嘲諷目標一定時間

public class Skill_00951401_EndAction : Action
{
    private int m_level;

    public Skill_00951401_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            // Damage is applied first, and the taunt effect is added afterward in the same update.
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00951401_atkMultiply[m_level], skillSpecific.s00951401_hitParticle, skillSpecific.s00951401_hitSound, Color.magenta);
            // (Unit)blackboard needs the blackboard object to be the casting unit itself; any
            // other object makes the cast throw InvalidCastException.
            targetUnit.AddEffect(new Effect_Taunted((Unit)blackboard, targetUnit, skillSpecific.s00951401_effectTime[m_level]));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
