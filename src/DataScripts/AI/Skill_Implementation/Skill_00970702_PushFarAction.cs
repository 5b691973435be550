/*
 * A point-blank burst. The start action plays the cast effects and opens a one-second casting
 * window. The active action stuns, lifts, pushes away and damages every enemy within 70 of the
 * caster, then plays the burst particle, shake and sound once. The end action closes the window
 * and returns to the default AI.
 */
using UnityEngine;

// skill 00970702 生效+效果, 震飛身邊的敵人

public class Skill_00970702_ActiveAction : Action
{
    private int m_level;

    public Skill_00970702_ActiveAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        foreach (Unit targetUnit in blackboard.GetEnemiesInPositionRange(blackboard.CurrentPosition(), 70.0f))
        {
            // 暫時浮在空中, 可移動時朝自己相反方向移形

            targetUnit.PlayRootAnimation("bigJump");
            // Every enemy in range gets a 0.6-second stun from this call. In this method, only the
            // push below is gated by IsResistToCC.
            targetUnit.AddEffect(new Effect_Stun((Unit)blackboard, targetUnit, 0.6f));

            if (targetUnit.IsResistToCC() == false)
            {
                // Enemies are pushed away from the caster. With the caster at x 10 and a target at
                // x 4, the target moves Left; a target at the same x as the caster moves Right.
                targetUnit.iTweenMoveToHorizontalDistance(0.42f, 40.0f, blackboard.CurrentPosition().x > targetUnit.CurrentPosition().x ? UnitDefine.UnitFacing.Left : UnitDefine.UnitFacing.Right);
            }

            // Damage is attack times the level multiplier, truncated by the int cast: attack 55 at
            // a multiplier of 1.5 gives 82.
            targetUnit.TakeSkillDamage((int)(blackboard.Atk() * skillSpecific.s00970702_atkMultiply[m_level]), Color.blue, true, string.Empty, string.Empty, blackboard.UnitAggroRate(), (Unit)blackboard);
        }

        blackboard.PlayParticle(skillSpecific.s00970702_activeParticle, false);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);
        Ekho.PlaySound(skillSpecific.s00970702_hitSound);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970702 結束

public class Skill_00970702_EndAction : Action
{
    public Skill_00970702_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970702 起手

public class Skill_00970702_StartAction : Action
{
    public Skill_00970702_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.PlayParticle(Hermes.GetSkillSpecific().s00970702_startParticle, false);
        blackboard.MarkStartCasting(1.0f);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
