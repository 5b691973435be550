/*
 * Ticks its single child each time and swaps SUCCESS and FAILURE in the result, while any other
 * child status passes through unchanged. Without a child it returns INVALID and ticks nothing.
 */
using UnityEngine;

// action修飾：反向，可控制回傳值的用途

public class InvertDecorator : Decorator
{
    public InvertDecorator(Behavior behavior)
    {
        SetChild(behavior);
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (m_child == null)
        {
            return BehaviorEnum.BehaviorStatus.INVALID;
        }

        BehaviorEnum.BehaviorStatus childStatus = m_child.tick(blackboard, deltaTime);

        if (childStatus == BehaviorEnum.BehaviorStatus.SUCCESS)
        {
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }
        else if (childStatus == BehaviorEnum.BehaviorStatus.FAILURE)
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return childStatus;
    }
}
