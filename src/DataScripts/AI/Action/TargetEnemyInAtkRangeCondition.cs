/*
 * Succeeds while the blackboard's TargetUnitInAtkRange check holds and fails otherwise. It asks
 * the blackboard afresh on each tick without keeping state.
 */
using UnityEngine;

// 條件：目標敵人在攻擊範圍內

public class TargetEnemyInAtkRangeCondition : Condition
{
    public TargetEnemyInAtkRangeCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetUnitInAtkRange())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
