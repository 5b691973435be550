/*
 * Two actions make up a counter-stun skill. The start action plays the SkillB technique cast with
 * a Quake arena animation and selects no target. The end action stuns every enemy that
 * GetAllEnemiesAttackingMe returns, for the level's duration, then shakes the arena and plays the
 * hit sound. Neither action marks the start or end of a cast.
 */
using UnityEngine;

// skill 00970102 效果, 擊暈所有正在攻擊自己的敵人一定時間

public class Skill_00970102_EndAction : Action
{
    private int m_level;

    public Skill_00970102_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // The set of attackers is read at the moment the end action runs. If it is empty, nobody
        // is stunned, but the shake and sound still play.
        foreach (Unit targetUnit in blackboard.GetAllEnemiesAttackingMe())
        {
            targetUnit.AddEffect(new Effect_Stun((Unit)blackboard, targetUnit, skillSpecific.s00970102_effectTime[m_level]));
        }

        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Shake);
        Ekho.PlaySound(skillSpecific.s00970102_hitSound);

        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970102 起手

public class Skill_00970102_StartAction : Action
{
    public Skill_00970102_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastTechnique", false);
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castTechSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
