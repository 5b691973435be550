/*
 * Succeeds only when the blackboard's ally count is strictly greater than the given count, so a
 * count of 2 needs at least 3 allies. An equal count fails.
 */
using UnityEngine;

// 條件：還有幾個以上的我方

public class HasMoreThanNAlliesCondition : Condition
{
    private int m_count = 1;

    public HasMoreThanNAlliesCondition(int count)
    {
        m_count = count;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.AllyCount() > m_count)
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
