/*
 * Returns SUCCESS while the blackboard's HasCCedEnemy check holds and FAILURE otherwise. It keeps
 * no state between ticks and ignores deltaTime.
 */
using UnityEngine;

// 條件：有正在被控場的敵人在場上

public class HasCCedEnemyCondition : Condition
{
    public HasCCedEnemyCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.HasCCedEnemy())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
