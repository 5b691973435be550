/*
 * Three actions make up a blink skill. The start action plays cast particles and sound but selects
 * no target. The active action teleports the caster next to whatever enemy the blackboard already
 * targets, or to a random position if there is none, and plays the ambush root animation. The end
 * action plays the closing particle, faces the target, and returns to the default AI.
 */
using UnityEngine;

// skill 00960301 起手

public class Skill_00960301_StartAction : Action
{
    public Skill_00960301_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastSpell", false);
        // A second, skill-specific particle plays alongside the generic spell-cast particle.
        blackboard.PlayParticle(skillSpecific.s00960301_startParticle, false);
        blackboard.MarkStartCasting(0.35f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00960301 生效, 消失後瞬移到目標敵人身邊

public class Skill_00960301_ActiveAction : Action
{
    public Skill_00960301_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // The start action sets no target, so this branch depends on a target chosen before the
        // skill began.
        if (blackboard.TargetUnit() != null)
        {
            blackboard.TeleportToTargetEnemy(0.0f);
        }
        else
        {
            blackboard.TeleportToRandomPosition();
        }

        blackboard.PlayRootAnimation("ambush");

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00960301 結束, 現身

public class Skill_00960301_EndAction : Action
{
    public Skill_00960301_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.PlayParticle(skillSpecific.s00960301_endParticle, false);
        // The end action faces the target after the teleport, so the caster turns toward its
        // target on reappearing.
        blackboard.FaceTargetEnemy();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
