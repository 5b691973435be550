/*
 * Reports SUCCESS when the blackboard says some ally's health is under the configured rate, else
 * FAILURE. The 0.8 field default is always overwritten by the constructor argument.
 */
using UnityEngine;

// 條件：當前是否有我方血量低於一定比例

public class HasAllyHealthUnderRateCondition : Condition
{
    private float m_healthRate = 0.8f;

    public HasAllyHealthUnderRateCondition(float healthRate)
    {
        m_healthRate = healthRate;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.HasAllyHealthUnderRate(m_healthRate))
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
