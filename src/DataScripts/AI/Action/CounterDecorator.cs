/*
 * Wraps one child and ticks it until the child has returned SUCCESS the target number of times.
 * Before then each tick returns FAILURE, except the tick that reaches the count, which returns
 * SUCCESS. After that the child is no longer ticked and the stored default status is returned
 * instead.
 */
using UnityEngine;

// action修飾：counter，指定連續執行幾次後，不再執行，可設定執行次數後的回傳狀態

public class CounterDecorator : Decorator
{
    /// <summary>
    /// Counts only child SUCCESS results and is never reset, so a target count of 0 skips the child
    /// from the very first tick.
    /// </summary>
    private int m_count;
    private int m_targetCount;
    private BehaviorEnum.BehaviorStatus m_defaultReturnStatus = BehaviorEnum.BehaviorStatus.SUCCESS;

    public CounterDecorator(Behavior behavior,int targetCount)
    {
        SetChild(behavior);
        m_targetCount = targetCount;
    }

    public CounterDecorator(Behavior behavior,int targetCount, BehaviorEnum.BehaviorStatus defaultReturnStatus)
    {
        SetChild(behavior);
        m_targetCount = targetCount;
		m_defaultReturnStatus = defaultReturnStatus;
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (m_child == null)
        {
            return BehaviorEnum.BehaviorStatus.INVALID;
        }

        if (m_count < m_targetCount)
        {
            BehaviorEnum.BehaviorStatus childStatus = m_child.tick(blackboard, deltaTime);

            if (childStatus == BehaviorEnum.BehaviorStatus.SUCCESS)
            {
                m_count++;
            }
            
            if (m_count >= m_targetCount)
            {
                return BehaviorEnum.BehaviorStatus.SUCCESS;
            }
            
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }
        else
        {
            return m_defaultReturnStatus;
        }
    }
}
