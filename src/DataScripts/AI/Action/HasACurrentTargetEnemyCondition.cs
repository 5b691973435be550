/*
 * Maps the blackboard's current-target check to a status: SUCCESS when it reports a current target
 * enemy, FAILURE otherwise. deltaTime is unused.
 */
using UnityEngine;

// 條件：有當前攻擊目標

public class HasACurrentTargetEnemyCondition : Condition
{
    public HasACurrentTargetEnemyCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.HasACurrentTargetEnemy())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
