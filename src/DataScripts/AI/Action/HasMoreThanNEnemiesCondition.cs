/*
 * Succeeds only when the blackboard's enemy count strictly exceeds the given number. With a count
 * of 1, two or more enemies give SUCCESS and one enemy gives FAILURE.
 */
using UnityEngine;

// 條件：還有幾個以上的敵方

public class HasMoreThanNEnemiesCondition : Condition
{
    private int m_count = 1;

    public HasMoreThanNEnemiesCondition(int count)
    {
        m_count = count;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.EnemyCount() > m_count)
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
