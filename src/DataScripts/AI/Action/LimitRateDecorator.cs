/*
 * Ticks its child only when the accumulated time reaches the trigger time, and returns FAILURE
 * otherwise.
 */
using UnityEngine;

// action修飾：限制執行頻率，只有一定時間範圍內才可執行一次

public class LimitRateDecorator : Decorator
{
    private float m_triggerTime;
    private float m_accTime;

    public LimitRateDecorator(float time)
    {
        m_triggerTime = time;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (m_child == null)
        {
            return BehaviorEnum.BehaviorStatus.INVALID;
        }

        m_accTime += deltaTime;

        if (m_accTime >= m_triggerTime)
        {
            // Subtracting instead of zeroing keeps the leftover time: with a trigger of 1.0 and a
            // total of 1.3, the next wait is 0.7.
            m_accTime -= m_triggerTime;
            return m_child.tick(blackboard, deltaTime);
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
