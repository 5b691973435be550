/*
 * Succeeds when the blackboard's health rate is strictly below the constructor's rate. For a rate
 * of 0.5, a health rate of exactly 0.5 fails.
 */
using UnityEngine;

// 條件：當前血量低於一定比例

public class HealthUnderRateCondition : Condition
{
    private float m_healthRate = 0.8f;

    public HealthUnderRateCondition(float healthRate)
    {
        m_healthRate = healthRate;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.HealthRate() < m_healthRate)
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
