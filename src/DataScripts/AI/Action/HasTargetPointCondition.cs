/*
 * Reports SUCCESS while the blackboard says a target point exists and FAILURE otherwise. It keeps
 * no state and ignores deltaTime.
 */
using UnityEngine;

// 條件：有目標位置

public class HasTargetPointCondition : Condition
{
    public HasTargetPointCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.HasTargetPoint())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
