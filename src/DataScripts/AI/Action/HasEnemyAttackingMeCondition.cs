/*
 * Returns SUCCESS while the blackboard reports an enemy attacking this unit and FAILURE otherwise.
 * It re-reads the blackboard on every tick.
 */
using UnityEngine;

// 條件：有敵人正在攻擊自己

public class HasEnemyAttackingMeCondition : Condition
{
    public HasEnemyAttackingMeCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.HasEnemyAttackingMe())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
