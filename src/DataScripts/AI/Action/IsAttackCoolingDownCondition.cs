/*
 * Returns SUCCESS while the blackboard reports the attack as cooling down and FAILURE once it is
 * not. deltaTime is ignored.
 */
using UnityEngine;

// 條件：目前有正在進行攻擊冷卻

public class IsAttackCoolingDownCondition : Condition
{
    public IsAttackCoolingDownCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.AttackIsCoolingDown())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
