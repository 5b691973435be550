/*
 * Applies player orders to the unit: a move order or an attack order on an enemy. Each order sets
 * the assigned flags, which the targeting and movement logic then respects.
 */
using UnityEngine;

public partial class Unit
{
    // Player's commands
    public bool CommandMoveToPoint(Vector2 targetPoint)
    {
        // A move order drops the attack target and pending aggro switch and resets all attack
        // timers, so the unit can attack right after arriving; it always succeeds.
        m_hasAssignedATargetPoint = true;
        m_hasATargetPoint = true;
        m_targetPoint = targetPoint;
        UnSetTargetUnit();
        ResetAtkCoolDown();
        return true;
    }

    public bool CommandAttackTarget(Unit targetUnit)
    {
        if (targetUnit != null) {
            if (targetUnit.TeamType() == Arena.TeamType.Enemy) {
                // Reissuing the current target leaves the flags unchanged, but the target point is
                // still cleared and a marker is shown.
                if (targetUnit != m_targetUnit) {
                    m_targetUnit = targetUnit;
                    m_hasAssignedATargetPoint = false;
                    m_hasAssignedAttackTarget = true;
                }
                UnSetTargetPoint();
                // ignoreExist is true, so each order attaches a fresh marker on the target's root
                // even if one is already there.
                targetUnit.MountParticleOnRoot(ResourcePath.TargetEnemyObjectName, false, true);
                return true;
            }
        }
        return false;
    }

    public void UnSetTargetPoint()
    {
        m_hasATargetPoint = false;
        m_hasAssignedATargetPoint = false;
    }
}
