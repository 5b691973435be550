/*
 * A toss technique. The start action picks a casting enemy, else a dangerous one, faces it and
 * plays the cast effects, or returns to the default AI. The end action interrupts the target's
 * casting and throws it to a random position unless it is invulnerable or resists crowd control.
 * It then shakes the arena and returns to the default AI.
 */
using UnityEngine;

// skill 00970802 效果, 把目標敵人拋到場上任意位置並打斷其施法

public class Skill_00970802_EndAction : Action
{
    public Skill_00970802_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            // The interrupt runs before the resistance check, so even a target that cannot be
            // thrown loses its cast.
            blackboard.InterruptTargetCasting();

            if (targetUnit.IsInvulnerable() == false && targetUnit.IsResistToCC() == false)
            {
                targetUnit.PlayRootAnimation("toss");
                blackboard.iTweenMoveTargetToRandomPosition(0.67f);
            }

            blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);
        }

        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970802 起手

public class Skill_00970802_StartAction : Action
{
    public Skill_00970802_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // 優先選定正在施法的敵人, 否則選定危險的敵人

        if (blackboard.TargetACastingEnemy() || blackboard.TargetADangerousEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillB");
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
