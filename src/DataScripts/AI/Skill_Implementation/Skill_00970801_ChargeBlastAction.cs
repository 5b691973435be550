/*
 * A charged blast spell. The start action plays the cast effects and opens a five-second casting
 * window. The keep action plays a quake and the charge sound each time it runs. The active action
 * hits every enemy for a share of its current health. The end action closes the window and returns
 * to the default AI.
 */
using UnityEngine;

// skill 00970801 生效+效果, 釋放蓄積的力量, 依目前生命比例傷害敵方全體 (共五波)

public class Skill_00970801_ActiveAction : Action
{
    private int m_level;

    public Skill_00970801_ActiveAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        foreach (Unit targetUnit in blackboard.GetAllEnemies())
        {
            // Damage is a percentage of each target's current health, so it is not scaled by the
            // caster's attack, and each wave takes less from a target that earlier waves have
            // already hurt. The rate is read per level from s00970801_damagePercentRate.
            targetUnit.TakePercentageOfCurrentHealthDamage(skillSpecific.s00970801_damagePercentRate[m_level], Color.blue, true, skillSpecific.s00970801_hitParticle, skillSpecific.s00970801_hitSound, blackboard.UnitAggroRate(), (Unit)blackboard);
        }

        // The burst particle and the shake play once per run, after all enemies have been hit.
        blackboard.PlayParticle(skillSpecific.s00970801_activeParticle, false);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970801 結束

public class Skill_00970801_EndAction : Action
{
    public Skill_00970801_EndAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970801 蓄力

public class Skill_00970801_KeepAction : Action
{
    public Skill_00970801_KeepAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);
        Ekho.PlaySound(Hermes.GetSkillSpecific().s00970801_keepSound);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970801 起手, 施法共五秒 (五次蓄力一秒後釋放)

public class Skill_00970801_StartAction : Action
{
    public Skill_00970801_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.PlayParticle(Hermes.GetSkillSpecific().s00970801_startParticle, false);
        blackboard.MarkStartCasting(5.0f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
