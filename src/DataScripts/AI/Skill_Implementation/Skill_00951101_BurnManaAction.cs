/*
 * Two actions make up one skill that burns an enemy's MP. The start action targets a random enemy
 * and begins the cast. The end action burns MP from that target by an amount scaled from the
 * caster's own Atk, then ends the cast and hands control back to the default AI.
 */
using UnityEngine;

// skill 00951101 起手

public class Skill_00951101_StartAction : Action
{
    public Skill_00951101_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        // If no enemy is available, the skill falls back to the default AI without casting, and
        // the action still reports SUCCESS.
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayParticle("CastMinionSkill", false);
            blackboard.MarkStartCasting(1.5f);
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

// skill 00951101 效果, 燃燒目標敵人法力

public class Skill_00951101_EndAction : Action
{
    private int m_level;

    public Skill_00951101_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        Unit targetUnit = blackboard.TargetUnit();

        if (targetUnit != null)
        {
            // The burn is the caster's Atk times the level's rate, truncated toward zero by the
            // int cast. For example, Atk 120 and rate 0.75 burn 90 MP.
            targetUnit.BurnMP((int)(blackboard.Atk() * skillSpecific.s00951101_burnRate[m_level]), true, skillSpecific.s00951101_hitParticle);
            Ekho.PlaySound(skillSpecific.s00951101_hitSound);
        }

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
