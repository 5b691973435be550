/*
 * Returns SUCCESS while the blackboard's TargetEnemyKiteable check holds and FAILURE otherwise. It
 * ignores deltaTime and keeps no state between calls.
 */
using UnityEngine;

// 條件：可對目標敵人進行風箏

public class TargetEnemyKiteableCondition : Condition
{
    public TargetEnemyKiteableCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetEnemyKiteable())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
