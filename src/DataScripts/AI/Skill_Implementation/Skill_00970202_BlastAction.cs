/*
 * Three actions make up an area blast. The start action begins a long SkillB spell cast with no
 * target. The active action marks the burst with a particle, a Quake arena animation and a sound.
 * The end action damages all enemies by the level's Atk multiplier, shakes the arena, ends the
 * cast, and returns to the default AI.
 */
using UnityEngine;

// skill 00970202 生效, 長詠唱完成, 法術爆發

public class Skill_00970202_ActiveAction : Action
{
    public Skill_00970202_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // The active action only produces effects; it reads no level and deals no damage.
        blackboard.PlayParticle(skillSpecific.s00970202_activeParticle, false);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);
        Ekho.PlaySound(skillSpecific.s00970202_activeSound);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970202 效果, 傷害敵方全體

public class Skill_00970202_EndAction : Action
{
    private int m_level;

    public Skill_00970202_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // One AoE call covers all enemies and passes the hit sound. The screen shake follows the
        // damage.
        blackboard.CauseSkillAoeMultiplyDamageToAllEnemies(skillSpecific.s00970202_atkMultiply[m_level], string.Empty, skillSpecific.s00970202_hitSound, Color.blue);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970202 起手

public class Skill_00970202_StartAction : Action
{
    public Skill_00970202_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(2.0f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
