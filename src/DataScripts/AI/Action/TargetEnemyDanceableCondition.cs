/*
 * Turns the blackboard's TargetEnemyDanceable answer into SUCCESS or FAILURE on each tick. It
 * stores nothing and does not use deltaTime.
 */
using UnityEngine;

// 條件：可對目標敵人走位

public class TargetEnemyDanceableCondition : Condition
{
    public TargetEnemyDanceableCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.TargetEnemyDanceable())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
