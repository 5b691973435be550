/*
 * Two actions make up a dash-strike skill. The start action picks a dangerous enemy, tweens the
 * caster toward it, and plays the jump root animation with the technique cast. The end action
 * deals level-scaled multiplied damage to the blackboard's target and returns to the default AI.
 * Neither action calls MarkStartCasting or MarkEndCasting.
 */
using UnityEngine;

// skill 00970201 收尾+效果, 衝向危險的敵人重擊

public class Skill_00970201_EndAction : Action
{
    private int m_level;

    public Skill_00970201_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // No target check is made here; damage goes to whatever target the blackboard holds at
        // this point.
        blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00970201_atkMultiply[m_level], skillSpecific.s00970201_hitParticle, skillSpecific.s00970201_hitSound, Color.magenta);
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970201 起手

public class Skill_00970201_StartAction : Action
{
    public Skill_00970201_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetADangerousEnemy())
        {
            // The movement tween starts before the animations are triggered in the same update.
            blackboard.iTweenMoveToTargetEnemy(0.38f, 55.0f);

            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayRootAnimation("jump");
            blackboard.PlayParticle("CastTechnique", false);
            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_castTechSE);
        }
        else
        {
            blackboard.SwitchToDefaultAI();
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
