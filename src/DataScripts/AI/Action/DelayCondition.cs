/*
 * Adds up the frame times it is given and reports FAILURE until the total reaches the delay. From
 * then on every tick reports SUCCESS, because the total is never reset.
 */
using UnityEngine;

// 條件：延遲判斷

public class DelayCondition : Condition
{
    private float m_delayTime;
    private float m_accTime;

    public DelayCondition(float delayTime)
    {
        m_delayTime = delayTime;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        m_accTime += deltaTime;

        if (m_accTime >= m_delayTime)
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
