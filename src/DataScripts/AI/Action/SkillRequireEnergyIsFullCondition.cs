/*
 * Checks only the resources the held skill asks for: a nonzero ManaRequire needs IsManaFull, and a
 * nonzero StamRequire needs IsStamFull. When both are required, both must hold. A skill with both
 * requirements at zero always returns SUCCESS.
 */
using UnityEngine;

// 條件：技能所需的魔力/體力已滿

public class SkillRequireEnergyIsFullCondition : Condition
{
    private Skill m_skillRef;

    public SkillRequireEnergyIsFullCondition(Skill skill)
    {
        m_skillRef = skill;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        bool result = true;

        if (m_skillRef.ManaRequire() != 0 && blackboard.IsManaFull() == false)
        {
            result = false;
        }

        if (m_skillRef.StamRequire() != 0 && blackboard.IsStamFull() == false)
        {
            result = false;
        }

        if (result == true)
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
