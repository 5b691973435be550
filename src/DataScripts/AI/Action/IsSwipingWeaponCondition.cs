/*
 * Returns SUCCESS while the blackboard reports a weapon swing in progress and FAILURE otherwise.
 * No state is stored.
 */
using UnityEngine;

// 條件：正在揮武器

public class IsSwipingWeaponCondition : Condition
{
    public IsSwipingWeaponCondition()
    {
    }

    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime)
    {
        if (blackboard.IsSwipingWeapon())
        {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        }

        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}
