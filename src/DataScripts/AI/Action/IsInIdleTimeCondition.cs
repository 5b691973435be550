/*
 * Compares the blackboard's accumulated idle time with its target idle time and succeeds until the
 * accumulated value exceeds it. Equal values still succeed.
 */
using UnityEngine;

// 條件：在閒置時間內

public class IsInIdleTimeCondition : Condition
{
    public IsInIdleTimeCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.AccumulateIdleTime() > blackboard.TargetIdleTime())
        {
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }

        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
