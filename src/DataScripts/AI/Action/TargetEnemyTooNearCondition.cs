/*
 * Reports SUCCESS while the blackboard's TargetUnitTooNear check holds, else FAILURE. Nothing is
 * cached, so each tick reflects the present state.
 */
using UnityEngine;

// 條件：目標敵人過近

public class TargetEnemyTooNearCondition : Condition
{
    public TargetEnemyTooNearCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetUnitTooNear())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
