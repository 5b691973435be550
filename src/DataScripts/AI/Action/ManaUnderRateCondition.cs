/*
 * Succeeds when the blackboard's mana rate is strictly below the given rate. With a rate of 0.3 it
 * fails at exactly 0.3 and succeeds at 0.29.
 */
using UnityEngine;

// 條件：當前魔力低於一定比例

public class ManaUnderRateCondition : Condition
{
    private float m_manaRate = 0.8f;

    public ManaUnderRateCondition(float manaRate)
    {
        m_manaRate = manaRate;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.ManaRate() < m_manaRate)
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
