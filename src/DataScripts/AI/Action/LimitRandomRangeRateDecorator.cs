/*
 * Ticks its child at most once per randomly sized time window and returns the fixed default status
 * on all other ticks. The first window is drawn between 0 and the minimum; later windows are drawn
 * between the minimum and the maximum.
 */
using UnityEngine;

// action修飾：限制執行頻率，只有一定時間範圍內才可執行一次

public class LimitRandomRangeRateDecorator : Decorator
{
    private float m_thisLimitTime;
    private float m_accTime;

    private float m_minLimitTime = 2.0f;
    private float m_maxLimitTime = 3.0f;

    private BehaviorEnum.BehaviorStatus m_defaultReturnStatus = BehaviorEnum.BehaviorStatus.FAILURE;

    public LimitRandomRangeRateDecorator(Behavior behavior, float minLimitTime, float maxLimitTime, BehaviorEnum.BehaviorStatus defaultReturnStatus)
    {
        SetChild(behavior);
        m_minLimitTime = minLimitTime;
        m_maxLimitTime = maxLimitTime;
        m_thisLimitTime = Random.Range(0.0f, m_minLimitTime);
        m_defaultReturnStatus = defaultReturnStatus;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (m_child == null)
        {
            return BehaviorEnum.BehaviorStatus.INVALID;
        }

        // When a window fires, the timer restarts at zero without adding this tick's deltaTime,
        // and the child's status is returned.
        if (m_accTime >= m_thisLimitTime)
        {
            m_accTime = 0.0f;
            m_thisLimitTime = Random.Range(m_minLimitTime, m_maxLimitTime);
            return m_child.tick(blackboard, deltaTime);
        }

        m_accTime += deltaTime;
        return m_defaultReturnStatus;
    }
}
