/*
 * Three actions make up a melee technique. The start action picks a random enemy and plays the
 * cast effects, or returns to the default AI when none is found. The active action turns to that
 * target and plays the slash particle and sound. The end action deals area damage to enemies in
 * front, shakes the arena and returns to the default AI. Only the end action deals damage.
 */
using UnityEngine;

// skill 00970501 生效, 揮出斬擊

public class Skill_00970501_ActiveAction : Action
{
    public Skill_00970501_ActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.FaceTargetEnemy();
        blackboard.PlayParticle(skillSpecific.s00970501_activeParticle, false);
        Ekho.PlaySound(skillSpecific.s00970501_activeSound);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970501 效果, 傷害面前範圍內的敵人

public class Skill_00970501_EndAction : Action
{
    private int m_level;

    public Skill_00970501_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // The multiplier is read from s00970501_atkMultiply at m_level, so m_level must be a valid
        // index into that table for every level this skill is built with.
        blackboard.CauseSkillAoeMultiplyDamageToEnemiesInFront(skillSpecific.s00970501_atkMultiply[m_level], string.Empty, skillSpecific.s00970501_hitSound, 120.0f, Color.magenta);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970501 起手

public class Skill_00970501_StartAction : Action
{
    public Skill_00970501_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetARandomEnemy())
        {
            blackboard.FaceTargetEnemy();
            blackboard.PlayUnitAnimation("SkillA");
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
