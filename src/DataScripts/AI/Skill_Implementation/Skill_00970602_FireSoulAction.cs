/*
 * A haste spell. The start action plays the cast effects and opens a 0.9-second casting window.
 * The end action gives a random ally a FireSoul effect built from the level's duration, move-speed
 * rate and attack-speed rate, plays the hit sound, closes the window and returns to the default
 * AI.
 */
using UnityEngine;

// skill 00970602 效果, 隨機一名我方單位一定時間內提升移動及攻擊速度

public class Skill_00970602_EndAction : Action
{
    private int m_level;

    public Skill_00970602_EndAction(int level)
    {
        m_level = level;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        Unit allyUnit = blackboard.GetARandomAlly();

        // All three values are read at the same m_level index, so each of the three tables needs
        // an entry for every level in use.
        allyUnit.AddEffect(new Effect_FireSoul((Unit)blackboard, allyUnit, skillSpecific.s00970602_effectTime[m_level], skillSpecific.s00970602_movSpdUpRate[m_level], skillSpecific.s00970602_aSpdUpRate[m_level]));

        Ekho.PlaySound(skillSpecific.s00970602_hitSound);

        blackboard.MarkEndCasting();
        blackboard.SwitchToDefaultAI();

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00970602 起手

public class Skill_00970602_StartAction : Action
{
    public Skill_00970602_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(0.9f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
