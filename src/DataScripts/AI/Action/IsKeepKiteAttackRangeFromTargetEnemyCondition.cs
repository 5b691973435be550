/*
 * Wraps the blackboard's IsKeepKiteAttackRangeFromTargetEnemy check as a status: SUCCESS when it
 * holds and FAILURE when it does not. deltaTime is unused.
 */
using UnityEngine;

// 條件：與目標敵人保持風箏攻擊距離

public class IsKeepKiteAttackRangeFromTargetEnemyCondition : Condition
{
    public IsKeepKiteAttackRangeFromTargetEnemyCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.IsKeepKiteAttackRangeFromTargetEnemy())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
