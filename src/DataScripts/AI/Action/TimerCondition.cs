/*
 * Succeeds on each tick where the accumulated time reaches the period, and carries the overshoot
 * forward. With a period of 1.0 and 0.75-second ticks, it succeeds on ticks two, three and four.
 */
using UnityEngine;

// 條件：每隔一定時間成立一次

public class TimerCondition : Condition
{
    private float m_triggerTime;
    private float m_accTime;


    public TimerCondition(float time)
    {
        m_triggerTime = time;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        m_accTime += deltaTime;

        if (m_accTime >= m_triggerTime)
        {
            m_accTime -= m_triggerTime;
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
