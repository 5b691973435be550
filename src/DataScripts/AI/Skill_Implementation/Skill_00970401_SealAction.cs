/*
 * Two actions make up a seal skill. The start action prefers an enemy already carrying a "seal"
 * effect and otherwise picks a healthy enemy; if neither exists, it returns to the default AI. The
 * end action seals the blackboard's target for the level's time, cut to one sixth for CC-resistant
 * targets, then closes the cast.
 */
using UnityEngine;

// skill 00970401 效果, 封印敵人一定時間

public class Skill_00970401_EndAction : Action
{
    private int m_level;

    public Skill_00970401_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            float effectTime = Hermes.GetSkillSpecific().s00970401_effectTime[m_level];

            // 抗控場的目標只封印六分之一的時間
            if (targetUnit.IsResistToCC())
            {
                // For example, a level time of 3.0 becomes 0.5 for a CC-resistant target.
                effectTime /= 6.0f;
            }

            targetUnit.AddEffect(new Effect_Seal((Unit)blackboard, targetUnit, effectTime));
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970401 起手

public class Skill_00970401_StartAction : Action
{
    public Skill_00970401_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // 優先選定已被封印的敵人延長封印, 否則選定血量健康的敵人

        if (blackboard.TargetAnEnemyWithEffect("seal") == false && blackboard.TargetAHealthyEnemy() == false)
        {
            blackboard.SwitchToDefaultAI();
        }
        else
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastTechnique", false);
            blackboard.MarkStartCasting(1.0f);
            SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
            Ekho.PlaySound(soundSpecific.m_castTechSE);
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
