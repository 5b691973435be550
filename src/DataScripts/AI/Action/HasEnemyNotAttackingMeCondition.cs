/*
 * Returns SUCCESS while the blackboard reports an enemy that is not attacking this unit, else
 * FAILURE. The check is repeated fresh on each tick.
 */
using UnityEngine;

// 條件：有敵人沒在攻擊自己

public class HasEnemyNotAttackingMeCondition : Condition
{
    public HasEnemyNotAttackingMeCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.HasEnemyNotAttackingMe())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
