/*
 * Turns the blackboard's assigned-target-point check into SUCCESS or FAILURE on each tick. It
 * ignores deltaTime and keeps no state between ticks.
 */
using UnityEngine;

// 條件：已選定走位目標

public class HasAssignedATargetPointCondition : Condition
{
    public HasAssignedATargetPointCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.HasAssignedATargetPoint())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
