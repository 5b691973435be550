/*
 * Succeeds once the blackboard reports the current target point as reached, and fails before that.
 * The check is made anew on every tick.
 */
using UnityEngine;

// 條件：已走到目的地

public class IsReachCurrentTargetPointCondition : Condition
{
    public IsReachCurrentTargetPointCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.IsReachCurrentTargetPoint())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
