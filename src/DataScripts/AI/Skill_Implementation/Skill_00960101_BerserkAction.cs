/*
 * Two actions make up a self-berserk skill. The start action plays the technique cast particle,
 * sound and a Quake arena animation, then marks the cast. The end action applies one
 * Effect_Berserk to the caster, with no time limit, carrying the level's move-speed, attack-speed
 * and attack rates, and shakes the arena.
 */
using UnityEngine;

// skill 00960101 效果, 狂暴: 移動與攻擊加快、攻擊力提升, 持續到戰鬥結束

public class Skill_00960101_EndAction : Action
{
    private int m_level;

    public Skill_00960101_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // 常駐效果, 沒有時限
        blackboard.AddEffect(new Effect_Berserk((Unit)blackboard, (Unit)blackboard, Mathf.Infinity, skillSpecific.s00960101_movSpdUpRate[m_level], skillSpecific.s00960101_aSpdReduceRate[m_level], skillSpecific.s00960101_atkUpRate[m_level]));
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00960101 起手

public class Skill_00960101_StartAction : Action
{
    public Skill_00960101_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillA");
        // This skill uses the technique cast particle and m_castTechSE, not the minion-skill ones
        // the other casts here use.
        blackboard.PlayParticle("CastTechnique", false);
        blackboard.MarkStartCasting(1.0f);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castTechSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
