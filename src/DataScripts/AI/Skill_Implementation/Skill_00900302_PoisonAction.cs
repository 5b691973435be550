/*
 * Two behavior-tree actions for skill 00900302. The start action plays the SkillB animation, the
 * cast particle and the spell sound, and marks a 0.5-second cast. The pre-active action plays a
 * jump on the root along with an arena quake. Both finish in a single update with SUCCESS.
 */
using UnityEngine;

// skill 00900302 起手

public class Skill_00900302_StartAction : Action
{
    public Skill_00900302_StartAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayUnitAnimation("SkillB");
        blackboard.PlayParticle("CastSpell", false);
        blackboard.MarkStartCasting(0.5f);
        SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
        Ekho.PlaySound(soundSpecific.m_castSpellSE);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

// skill 00900302 躍起, 之後在空中向全體敵人擲出毒刃

public class Skill_00900302_PreActiveAction : Action
{
    public Skill_00900302_PreActiveAction()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        blackboard.PlayRootAnimation("jump");
        blackboard.PlayArenaGlobalAnimation(Arena.GlobalAni.Quake);

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
