/*
 * Blackboard implementation through which behavior trees read and change the unit. It covers idle
 * planning, walking to points, enemy targeting through arena queries, keeping attack or kite
 * distance, basic swings, tweened and instant repositioning, and skill damage and healing. It also
 * covers effects, particles, animation and casting state. Targeting shares one rule: a
 * player-assigned target and a taunt both keep the current target. Position is always the root's
 * arena-local x/y, converted back through the arena's Point2To3 when written.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Partial class of unit
/// 
/// Implements for blackboard.
/// </summary>
public partial class Unit
{
    /// <summary>
    /// Adds idle time and keeps the idle clip running without restarting it.
    /// </summary>
    public override void AddAccumulateIdleTime(float time)
    {
        m_accumulateIdleTime += time;
        // Non-forced, so repeated calls do not restart the standing animation.
        PlayUnitAnimation(UnitDefine.UnitAnimationType.AtkStd, false);
    }

    public override float AccumulateIdleTime()
    {
        return m_accumulateIdleTime;
    }

    public override float TargetIdleTime()
    {
        return m_targetIdleTime;
    }

    /// <summary>
    /// Starts a new idle plan: wait a random 1–2 seconds, then walk to a random arena point.
    /// </summary>
    public override void PlanForSomething()
    {
        m_targetIdleTime = Random.Range(1.0f, 2.0f);
        m_accumulateIdleTime = 0.0f;

        m_hasATargetPoint = true;
        m_targetPoint = m_arenaRef.RandomPoint2();
    }

    public override bool HasTargetPoint()
    {
        return m_hasATargetPoint;
    }

    public override bool HasAssignedATargetPoint()
    {
        return m_hasAssignedATargetPoint;
    }

    /// <summary>
    /// Exact arrival is set by MoveToTargetPoint snapping onto the point, so the comparison holds
    /// after a completed walk.
    /// </summary>
    public override bool IsReachCurrentTargetPoint()
    {
        if (Util.VecEqual(m_targetPoint, CurrentPosition())) {
            return true;
        }
        return false;
    }

    public override Vector2 TargetPoint()
    {
        return m_targetPoint;
    }

    /// <summary>
    /// Arena-local position of the root; the z value is dropped.
    /// </summary>
    public override Vector2 CurrentPosition()
    {
        return (Vector2)(m_unitRoot.transform.localPosition);
    }

    public override Vector3 WorldPosition()
    {
        return m_unitRoot.transform.position;
    }

    /// <summary>
    /// World position of the body sprite, 30 units above the root, used for hit numbers, particles
    /// and projectile aim.
    /// </summary>
    public override Vector3 SpriteWorldPosition()
    {
        return (m_bodySpriteAnimator.transform.position);
    }

    /// <summary>
    /// Move the character to the specified target point.
    /// 
    /// You may provide the facing with parameter,
    /// Or pass null to automatically face the target point.
    /// </summary>
    public override void MoveToTargetPoint(float deltaTime, UnitDefine.UnitFacing facing, UnitDefine.UnitFacing stopFacing, bool playAtkStdWhenStop, float speedAdjust)
    {
        // Step length this frame: 0.02 s at speed 100, factor 0.5 and adjust 1 gives 1 unit.
        float distanceThisFrame = deltaTime * m_movSpd * m_movSpdModFactor * speedAdjust;
        // Check if the distance from targetPoint to current position
        // if it's shoter than current distanceThisFrame, we just move to the target,
        // or we keep move for a distanceThisFrame.
        if (Vector2.Distance(m_targetPoint, m_unitRoot.transform.localPosition) < distanceThisFrame) {
            // When the rest of the way is shorter than one step, the unit snaps onto the point
            // instead of overshooting; stopFacing Any faces toward the side the point lies on.
            if (stopFacing == UnitDefine.UnitFacing.Any) {
                if (m_targetPoint.x > m_unitRoot.transform.localPosition.x) {
                    SetUnitFacing(UnitDefine.UnitFacing.Right);
                } else {
                    SetUnitFacing(UnitDefine.UnitFacing.Left);
                }
            } else {
                SetUnitFacing(stopFacing);
            }
            // Arriving clears both target-point flags, which is what ReadyToMarch, AssembleDone
            // and HasTargetPoint observe.
            m_unitRoot.transform.localPosition = m_arenaRef.Point2To3(m_targetPoint);
            m_hasATargetPoint = false;
            m_hasAssignedATargetPoint = false;
            if (playAtkStdWhenStop) {
                PlayUnitAnimation(UnitDefine.UnitAnimationType.AtkStd, false);
            }
        } else {
            // Otherwise one full step along the normalized direction, with the Move clip kept
            // playing.
            Vector2 moveDirection = (m_targetPoint - (Vector2)m_unitRoot.transform.localPosition).normalized * distanceThisFrame;
            m_unitRoot.transform.localPosition = m_arenaRef.Point2To3((Vector2)(m_unitRoot.transform.localPosition) + moveDirection);
            PlayUnitAnimation(UnitDefine.UnitAnimationType.Move, false);
            // Facing Any faces the point's side after the step; any other value forces that
            // facing.
            if (facing == UnitDefine.UnitFacing.Any) {
                if (m_targetPoint.x > m_unitRoot.transform.localPosition.x) {
                    SetUnitFacing(UnitDefine.UnitFacing.Right);
                } else {
                    SetUnitFacing(UnitDefine.UnitFacing.Left);
                }
            } else {
                SetUnitFacing(facing);
            }
        }
    }

    /// <summary>
    /// Also drops a dead target and the player-assigned flag, so the next targeting call can pick a
    /// new enemy.
    /// </summary>
    public override bool HasACurrentTargetEnemy()
    {
        if (m_targetUnit == null) {
            return false;
        }

        // A target at 0 HP or below counts as gone.
        if (m_targetUnit.CurrentHP() <= 0) {
            m_targetUnit = null;
            m_hasAssignedAttackTarget = false;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Keeps a player-assigned target. Otherwise an untaunted unit takes a random enemy from the
    /// arena and returns false only when none is left.
    /// </summary>
    public override bool TargetARandomEnemy()
    {
        // The Target* methods below share this first check, except TargetAnEnemyAttackingMe,
        // TargetAnEnemyWithEffect and TargetASummonedEnemy, which can replace an assigned target.
        if (m_hasAssignedAttackTarget && m_targetUnit != null) {
            return true;
        } else {
            // A taunted unit keeps the taunter set by SetTaunted and reports success without
            // querying.
            if (!m_taunted) {
                m_targetUnit = m_arenaRef.GetRandomEnemy((int)m_teamType);
                if (m_targetUnit == null) {
                    return false;
                }
                return true;
            }
            // Taunted: returns true even though no new target was picked.
            return true;
        }
    }

    /// <summary>
    /// Same as the overload above, but ignoreTaunt lets a taunted unit pick a new random enemy
    /// anyway.
    /// </summary>
    public override bool TargetARandomEnemy(bool ignoreTaunt)
    {

        if (m_hasAssignedAttackTarget && m_targetUnit != null) {
            return true;
        } else {
            if (!m_taunted || ignoreTaunt) {
                m_targetUnit = m_arenaRef.GetRandomEnemy((int)m_teamType);
                if (m_targetUnit == null) {
                    return false;
                }
                return true;
            }
            return true;
        }
    }

    /// <summary>
    /// Asks the arena for an enemy it rates as dangerous to this unit, with the usual
    /// assigned-target and taunt rules.
    /// </summary>
    public override bool TargetADangerousEnemy()
    {

        if (m_hasAssignedAttackTarget && m_targetUnit != null) {
            return true;
        } else {

            if (!m_taunted) {
                // Passes this unit rather than only the team, unlike the random and weak queries.
                m_targetUnit = m_arenaRef.GetDangerousEnemy(this);
                if (m_targetUnit == null) {
                    return false;
                }
                return true;
            } else {
                return true;
            }
        }
    }

    public override bool TargetAWeakEnemy()
    {
        if (m_hasAssignedAttackTarget && m_targetUnit != null) {
            return true;
        } else {
            if (!m_taunted) {
                m_targetUnit = m_arenaRef.GetWeakEnemy((int)m_teamType);
                if (m_targetUnit == null) {
                    return false;
                }
                return true;
            }
            return true;
        }
    }

    public override bool TargetACastingEnemy()
    {
        if (m_hasAssignedAttackTarget && m_targetUnit != null) {
            return true;
        } else {
            if (!m_taunted) {
                m_targetUnit = m_arenaRef.GetACastingEnemy((int)m_teamType);
                if (m_targetUnit == null) {
                    return false;
                }
                return true;
            }
            return true;
        }
    }

    /// <summary>
    /// Always queries the arena when not taunted, even if a player-assigned target exists, and may
    /// clear the target to null when no enemy is attacking.
    /// </summary>
    public override bool TargetAnEnemyAttackingMe()
    {
        if (!m_taunted) {
            m_targetUnit = m_arenaRef.GetAEnemyAttackingMe(this);
            if (m_targetUnit == null) {
                return false;
            }
            return true;
        }
        return true;
    }

    public override bool TargetAHealthyEnemy()
    {
        if (m_hasAssignedAttackTarget && m_targetUnit != null) {
            return true;
        } else {
            if (!m_taunted) {
                m_targetUnit = m_arenaRef.GetAHealthEnemy(this);
                if (m_targetUnit == null) {
                    return false;
                }
                return true;
            }
            return true;
        }
    }

    /// <summary>
    /// Like TargetAnEnemyAttackingMe, overrides any assigned target when not taunted; the result is
    /// an enemy carrying the given effect ID, or null.
    /// </summary>
    public override bool TargetAnEnemyWithEffect(string effectID)
    {
        if (!m_taunted) {
            m_targetUnit = m_arenaRef.GetAnEnemyWithEffect(this, effectID);
            if (m_targetUnit == null) {
                return false;
            }
            return true;
        }
        return true;
    }

    public override bool TargetASummonedEnemy()
    {
        if (!m_taunted) {
            m_targetUnit = m_arenaRef.GetARandomSummonedEnemy(this);
            if (m_targetUnit == null) {
                return false;
            }
            return true;
        }
        return true;
    }

    /// <summary>
    /// In range means a vertical gap strictly under m_rngYLimit and a straight-line distance of at
    /// most m_rng. With the defaults 15 and 130, a target 10 up and 120 across is about 120.4 away
    /// and in range; a target 16 up is out of range at any distance.
    /// </summary>
    public override bool TargetUnitInAtkRange()
    {
        if (m_targetUnit != null) {
            if (Mathf.Abs(m_targetUnit.CurrentPosition().y - CurrentPosition().y) < m_rngYLimit) {
                if (Vector2.Distance(m_targetUnit.CurrentPosition(), CurrentPosition()) <= m_rng) {
                    return true;
                }
                return false;
            } else {
                return false;
            }
        } else {
            return false;
        }
    }

    /// <summary>
    /// Straight-line distance under m_rngNearXLimit; m_targetUnit must be set before calling.
    /// </summary>
    public override bool TargetUnitTooNear()
    {
        if (Vector2.Distance(m_targetUnit.CurrentPosition(), CurrentPosition()) < m_rngNearXLimit) {
            return true;
        }
        return false;
    }

    public override Unit TargetUnit()
    {
        return m_targetUnit;
    }

    /// <summary>
    /// Approach step toward the target. Inside the vertical band the unit always steps straight at
    /// the target; it does not stop at attack range itself. Outside the band and beyond range it
    /// also steps straight in. Within range but off the band it only closes the vertical gap,
    /// snapping when that gap is shorter than one step.
    /// </summary>
    public override void MoveToTargetEnemyAtkRng(float deltaTime)
    {
        Vector2 targetUnitPosition = m_targetUnit.CurrentPosition();
        // Same step length as MoveToTargetPoint, but with no speed adjustment.
        float distanceThisFrame = deltaTime * m_movSpd * m_movSpdModFactor;
        // Check if we are too far away from target;
        if (Mathf.Abs(targetUnitPosition.y - CurrentPosition().y) < m_rngYLimit) {
            Vector2 moveDirection = (targetUnitPosition - (Vector2)m_unitRoot.transform.localPosition).normalized * distanceThisFrame;
            m_unitRoot.transform.localPosition = m_arenaRef.Point2To3((Vector2)(m_unitRoot.transform.localPosition) + moveDirection);
            PlayUnitAnimation(UnitDefine.UnitAnimationType.Move, false);
            if (targetUnitPosition.x > m_unitRoot.transform.localPosition.x) {
                SetUnitFacing(UnitDefine.UnitFacing.Right);
            } else {
                SetUnitFacing(UnitDefine.UnitFacing.Left);
            }
        } else if (Vector2.Distance(m_targetUnit.CurrentPosition(), CurrentPosition()) > m_rng) {
            // Outside the vertical band and farther than m_rng: step straight toward the target,
            // the same as the first case.
            Vector2 moveDirection = (targetUnitPosition - (Vector2)m_unitRoot.transform.localPosition).normalized * distanceThisFrame;
            m_unitRoot.transform.localPosition = m_arenaRef.Point2To3((Vector2)(m_unitRoot.transform.localPosition) + moveDirection);
            PlayUnitAnimation(UnitDefine.UnitAnimationType.Move, false);
            if (targetUnitPosition.x > m_unitRoot.transform.localPosition.x) {
                SetUnitFacing(UnitDefine.UnitFacing.Right);
            } else {
                SetUnitFacing(UnitDefine.UnitFacing.Left);
            }
        } else if (Mathf.Abs(targetUnitPosition.y - CurrentPosition().y) < distanceThisFrame) {
            // Within range and the vertical gap is shorter than a step: snap to the target's y and
            // keep x.
            m_unitRoot.transform.localPosition = m_arenaRef.Point2To3(new Vector2(m_unitRoot.transform.localPosition.x, targetUnitPosition.y));
        } else {
            // Within range but off the band: move only vertically by one step.
            Vector2 moveDirection = (new Vector2(0f, targetUnitPosition.y - m_unitRoot.transform.localPosition.y)).normalized * distanceThisFrame;
            m_unitRoot.transform.localPosition = m_arenaRef.Point2To3((Vector2)(m_unitRoot.transform.localPosition) + moveDirection);
            PlayUnitAnimation(UnitDefine.UnitAnimationType.Move, false);
            if (targetUnitPosition.x > m_unitRoot.transform.localPosition.x) {
                SetUnitFacing(UnitDefine.UnitFacing.Right);
            } else {
                SetUnitFacing(UnitDefine.UnitFacing.Left);
            }
        }
    }

    /// <summary>
    /// Backs away horizontally while closer than m_rngNearXLimit on the x axis; otherwise does
    /// nothing.
    /// </summary>
    public override void KeepNearDistanceFromTarget(float deltaTime)
    {
        Vector2 targetUnitPosition = m_targetUnit.CurrentPosition();
        float distanceThisFrame = deltaTime * m_movSpd * m_movSpdModFactor;
        // Only the horizontal gap matters here, unlike TargetUnitTooNear, which uses straight-line
        // distance.
        if (Mathf.Abs(targetUnitPosition.x - CurrentPosition().x) < m_rngNearXLimit) {
            bool canMoveRight = true;
            // The unit retreats away from the target unless the target is within m_rngNearXLimit
            // of that arena edge. For example, with a bound of 200 and the target at x 170, above
            // 160, a unit on the target's right moves left, past it, instead.
            if (targetUnitPosition.x > m_arenaRef.HorizontalBound() - m_rngNearXLimit) {
                canMoveRight = false;
            }
            bool canMoveLeft = true;
            if (targetUnitPosition.x < -m_arenaRef.HorizontalBound() + m_rngNearXLimit) {
                canMoveLeft = false;
            }
            // Some times we can only move left or right, we need to determine condition before moving.
            Vector2 moveDirection = new Vector2();
            // Standing right of the target means retreating right, unless the right side was ruled
            // out above.
            if (CurrentPosition().x > targetUnitPosition.x) {
                if (canMoveRight) {
                    moveDirection = (new Vector2(1.0f, 0.0f)).normalized * distanceThisFrame;
                } else {
                    moveDirection = (new Vector2(-1.0f, 0.0f)).normalized * distanceThisFrame;
                }
            } else {
                if (canMoveLeft) {
                    moveDirection = (new Vector2(-1.0f, 0.0f)).normalized * distanceThisFrame;
                } else {
                    moveDirection = (new Vector2(1.0f, 0.0f)).normalized * distanceThisFrame;
                }
            }
            m_unitRoot.transform.localPosition = m_arenaRef.Point2To3((Vector2)(m_unitRoot.transform.localPosition) + moveDirection);
            PlayUnitAnimation(UnitDefine.UnitAnimationType.Move, false);
            if (targetUnitPosition.x > m_unitRoot.transform.localPosition.x) {
                SetUnitFacing(UnitDefine.UnitFacing.Right);
            } else {
                SetUnitFacing(UnitDefine.UnitFacing.Left);
            }
        }
    }

    /// <summary>
    /// Moves horizontally toward the x the arena reports as max attack range from the target,
    /// keeping y. Returns false when already there (approximately) or without a target, and true
    /// while moving.
    /// </summary>
    public override bool TryKeepMaxAttackRangeFromTargetEnemy(float deltaTime)
    {
        if (m_targetUnit != null) {
            // The arena computes the x from the target and this unit's range.
            float maxAtkRangeX = m_arenaRef.GetMaxAttackRangeXToUnit(m_targetUnit, m_rng);
            // Approximate comparison, because the position is a float that has just been moved or
            // snapped.
            if (Mathf.Approximately(maxAtkRangeX, CurrentPosition().x)) {
                return false;
            }
            float distanceThisFrame = deltaTime * m_movSpd * m_movSpdModFactor;
            // The final sub-step snaps onto the x without playing the Move clip; longer moves step
            // and play Move.
            if ((new Vector2(maxAtkRangeX - CurrentPosition().x, 0.0f)).magnitude < distanceThisFrame) {
                m_unitRoot.transform.localPosition = m_arenaRef.Point2To3(new Vector2(maxAtkRangeX, CurrentPosition().y));
            } else {
                Vector2 moveDirection = (new Vector2(maxAtkRangeX - CurrentPosition().x, 0.0f)).normalized * distanceThisFrame;
                m_unitRoot.transform.localPosition = m_arenaRef.Point2To3((Vector2)(m_unitRoot.transform.localPosition) + moveDirection);
                PlayUnitAnimation(UnitDefine.UnitAnimationType.Move, false);
            }

            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// True while the attack cooldown started by SwipeWeapon has not yet run out.
    /// </summary>
    public override bool AttackIsCoolingDown()
    {
        if (m_atkCoolDown > 0.0f) {
            return true;
        }
        return false;
    }

    public override void WaitAttackCoolDown()
    {
        PlayUnitAnimation(UnitDefine.UnitAnimationType.AtkStd, false);
    }

    /// <summary>
    /// True during the swing lock started by SwipeWeapon.
    /// </summary>
    public override bool IsSwipingWeapon()
    {
        if (m_swipeLockCoolDown > 0.0f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts one basic attack. It picks the swing clip and applies any hit still pending from an
    /// earlier swing. It sets the attack cooldown, floored at 0.7 seconds, and starts the swing
    /// lock and the 0.4-second hit delay. CoolDownSwipe later applies this swing's damage when that
    /// delay runs out. m_targetUnit must be set before calling.
    /// </summary>
    public override void SwipeWeapon()
    {
        // Melee units always use one of the four random swing clips.
        if (m_attackAct == UnitDefine.AttackAct.melee) {
            // A new clip is chosen only when no swing clip is playing, so a swing in progress is
            // not restarted and keeps its weapon type.
            if (!UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.AtkA) && !UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.AtkB) && !UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.AtkC) && !UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.AtkD)) {
                // Integer Random.Range excludes the upper bound, giving 0–3, and the cast treats
                // those values as the four swing clips.
                m_swipeWeaponType = Random.Range(0, 4);
                PlayUnitAnimation((UnitDefine.UnitAnimationType)m_swipeWeaponType, true);
            }
        } else {
            // range or melee attack type.
            if (Mathf.Abs(m_targetUnit.CurrentPosition().x - CurrentPosition().x) < m_rangerMeleeDistance) {
                // A non-melee unit whose target is closer than m_rangerMeleeDistance on the x axis
                // swings AtkE, which CoolDownSwipe then fires no projectile for.
                if (!UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.AtkE)) {
                    m_swipeWeaponType = (int)UnitDefine.UnitAnimationType.AtkE;
                    PlayUnitAnimation((UnitDefine.UnitAnimationType)m_swipeWeaponType, true);
                }
            } else {
                if (!UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.AtkA) && !UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.AtkB) && !UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.AtkC) && !UnitAnimationIsPlaying(UnitDefine.UnitAnimationType.AtkD)) {
                    m_swipeWeaponType = Random.Range(0, 4);
                    PlayUnitAnimation((UnitDefine.UnitAnimationType)m_swipeWeaponType, true);
                }
            }
        }
        // If the previous swing's delay has not run out, that hit is applied now, before the
        // timers are reset below and would otherwise drop it.
        if (m_swipeHitCoolDown > 0.0f) {
            if (m_targetUnit.TakeDamage(Atk(), m_hitNumColor, false, m_hitParticleName[m_swipeWeaponType], m_hitSoundName[m_swipeWeaponType], UnitAggroRate(), this) > 0) {
            }
        }
        // Cooldown is the base interval times the speed factor: 0.5 s with factor 1.2 gives 0.6 s,
        // which is raised to the 0.7 s floor.
        m_atkCoolDown = m_aSpd * m_aSpdModFactor;
        if (m_atkCoolDown < 0.7f) {
            m_atkCoolDown = 0.7f;
        }
        // The lock lasts the AtkA clip length set in the constructor or SetAtkClipFPS.
        m_swipeLockCoolDown = m_swipeLockDelay;
        m_swipeHitCoolDown = m_swipeHitDelay;
        // The unit turns to face its target after every swing.
        FaceTargetEnemy();
    }

    /// <summary>
    /// Also ends any cast bar, so a skill behavior that is replaced does not leave it running.
    /// </summary>
    public override void SwitchToDefaultAI()
    {
        MarkEndCasting();
        m_ai = m_defaultAi;
    }

    /// <summary>
    /// Tweens the root beside the target, on the side facing this unit. If the point that far on
    /// the target's near side is illegal, it tweens to the far side instead. For example, target at
    /// x 100, this unit at 20 and distance 30 aims at 70, or 130 if 70 is illegal.
    /// </summary>
    public override bool iTweenMoveToTargetEnemy(float time, float distanceToTargetEnemy)
    {
        if (m_targetUnit != null) {

            // Legality is checked on the arena-local point, while the tween destination uses the
            // target's world position plus the same offset.
            if (m_targetUnit.CurrentPosition().x > CurrentPosition().x) {
                Vector2 shift = new Vector2(-distanceToTargetEnemy, 0.0f);
                // Returns true once a tween starts, not when it arrives.
                if (m_arenaRef.IsPointLegal(m_targetUnit.CurrentPosition() + shift)) {
                    iTween.MoveTo(m_unitRoot, iTween.Hash("position", m_targetUnit.WorldPosition() + new Vector3(-distanceToTargetEnemy, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
                } else {
                    iTween.MoveTo(m_unitRoot, iTween.Hash("position", m_targetUnit.WorldPosition() + new Vector3(distanceToTargetEnemy, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
                }
            } else {
                Vector2 shift = new Vector2(distanceToTargetEnemy, 0.0f);
                if (m_arenaRef.IsPointLegal(m_targetUnit.CurrentPosition() + shift)) {
                    iTween.MoveTo(m_unitRoot, iTween.Hash("position", m_targetUnit.WorldPosition() + new Vector3(distanceToTargetEnemy, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
                } else {
                    iTween.MoveTo(m_unitRoot, iTween.Hash("position", m_targetUnit.WorldPosition() + new Vector3(-distanceToTargetEnemy, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pulls the target next to this unit on the side it came from, or to the opposite side if that
    /// point is illegal, and faces the side the target ends up on.
    /// </summary>
    public override bool iTweenMoveTargetEnemyToMe(float time, float distanceToTargetEnemy)
    {
        if (m_targetUnit != null) {
            // target unit's position.
            if (m_targetUnit.CurrentPosition().x > CurrentPosition().x) {
                Vector2 shift = new Vector2(distanceToTargetEnemy, 0.0f);
                // The legality check uses this unit's local position shifted toward the target.
                if (m_arenaRef.IsPointLegal(CurrentPosition() + shift)) {
                    iTween.MoveTo(m_targetUnit.UnitRoot(), iTween.Hash("position", WorldPosition() + new Vector3(distanceToTargetEnemy, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
                    SetUnitFacing(UnitDefine.UnitFacing.Right);
                } else {
                    iTween.MoveTo(m_targetUnit.UnitRoot(), iTween.Hash("position", WorldPosition() + new Vector3(-distanceToTargetEnemy, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
                    SetUnitFacing(UnitDefine.UnitFacing.Left);
                }
            } else {
                Vector2 shift = new Vector2(-distanceToTargetEnemy, 0.0f);
                if (m_arenaRef.IsPointLegal(CurrentPosition() + shift)) {
                    iTween.MoveTo(m_targetUnit.UnitRoot(), iTween.Hash("position", WorldPosition() + new Vector3(-distanceToTargetEnemy, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
                    SetUnitFacing(UnitDefine.UnitFacing.Left);
                } else {
                    iTween.MoveTo(m_targetUnit.UnitRoot(), iTween.Hash("position", WorldPosition() + new Vector3(distanceToTargetEnemy, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
                    SetUnitFacing(UnitDefine.UnitFacing.Right);
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tweens the target to a random arena point, converted from arena-local to world space because
    /// iTween moves in world coordinates.
    /// </summary>
    public override bool iTweenMoveTargetToRandomPosition(float time)
    {
        if (m_targetUnit != null) {
            Vector3 pointTarget3 = m_arenaRef.ArenaLocalToWorldPoint(m_arenaRef.RandomPoint3());
            iTween.MoveTo(m_targetUnit.UnitRoot(), iTween.Hash("position", pointTarget3, "time", time, "easetype", iTween.EaseType.linear));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same as above for this unit, limited to the arena's left part; always returns true.
    /// </summary>
    public override bool iTweenMoveToRandomPositionAtLeftPart(float time)
    {
        Vector3 pointTarget3 = m_arenaRef.ArenaLocalToWorldPoint(m_arenaRef.RandomPoint3AtLeftPart());
        iTween.MoveTo(m_unitRoot, iTween.Hash("position", pointTarget3, "time", time, "easetype", iTween.EaseType.linear));
        return true;
    }

    /// <summary>
    /// Tweens this unit sideways by distance in the given direction. If that point is illegal it
    /// stops at the arena edge on that side instead. Facing Any or another value does nothing and
    /// returns false.
    /// </summary>
    public override bool iTweenMoveToHorizontalDistance(float time, float distance, UnitDefine.UnitFacing unitFacing)
    {
        if (unitFacing == UnitDefine.UnitFacing.Left) {
            if (m_arenaRef.IsPointLegal(CurrentPosition() + new Vector2(-distance, 0.0f))) {
                iTween.MoveTo(m_unitRoot, iTween.Hash("position", WorldPosition() + new Vector3(-distance, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
            } else {
                // The edge is the arena's world x minus its horizontal bound, keeping the unit's
                // own world y and z.
                iTween.MoveTo(m_unitRoot, iTween.Hash("position", new Vector3(m_arenaRef.transform.position.x - m_arenaRef.HorizontalBound(), WorldPosition().y, WorldPosition().z), "time", time, "easetype", iTween.EaseType.linear));
            }
            return true;
        } else if (unitFacing == UnitDefine.UnitFacing.Right) {
            if (m_arenaRef.IsPointLegal(CurrentPosition() + new Vector2(distance, 0.0f))) {
                iTween.MoveTo(m_unitRoot, iTween.Hash("position", WorldPosition() + new Vector3(distance, 0f, 0f), "time", time, "easetype", iTween.EaseType.linear));
            } else {
                iTween.MoveTo(m_unitRoot, iTween.Hash("position", new Vector3(m_arenaRef.transform.position.x + m_arenaRef.HorizontalBound(), WorldPosition().y, WorldPosition().z), "time", time, "easetype", iTween.EaseType.linear));
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Instant version of iTweenMoveToTargetEnemy: the root is set to the target's position offset
    /// on the near side, or the far side if that is illegal.
    /// </summary>
    public override bool TeleportToTargetEnemy(float distanceToTargetEnemy)
    {
        if (m_targetUnit != null) {
            UnitDefine.UnitFacing direction = UnitDefine.UnitFacing.Left;
            if (m_targetUnit.CurrentPosition().x > m_unitRoot.transform.localPosition.x) {
                direction = UnitDefine.UnitFacing.Right;
            } else {
                direction = UnitDefine.UnitFacing.Left;
            }
            if (direction == UnitDefine.UnitFacing.Left) {
                Vector2 shift = new Vector2(-distanceToTargetEnemy, 0.0f);
                if (m_arenaRef.IsPointLegal(m_targetUnit.CurrentPosition() + shift)) {
                    m_unitRoot.transform.localPosition = m_arenaRef.Point2To3(m_targetUnit.CurrentPosition()) + new Vector3(-distanceToTargetEnemy, 0f, 0f);
                } else {
                    m_unitRoot.transform.localPosition = m_arenaRef.Point2To3(m_targetUnit.CurrentPosition()) + new Vector3(distanceToTargetEnemy, 0f, 0f);
                }
            } else {
                Vector2 shift = new Vector2(distanceToTargetEnemy, 0.0f);
                if (m_arenaRef.IsPointLegal(m_targetUnit.CurrentPosition() + shift)) {
                    m_unitRoot.transform.localPosition = m_arenaRef.Point2To3(m_targetUnit.CurrentPosition()) + new Vector3(distanceToTargetEnemy, 0f, 0f);
                } else {
                    m_unitRoot.transform.localPosition = m_arenaRef.Point2To3(m_targetUnit.CurrentPosition()) + new Vector3(-distanceToTargetEnemy, 0f, 0f);
                }
            }
            return true;
        }
        return false;
    }

    public override bool TeleportToRandomPosition()
    {
        // RandomPoint3 is used directly as a local position here, unlike the tweened variant,
        // which converts it to world space first.
        m_unitRoot.transform.localPosition = m_arenaRef.RandomPoint3();
        return true;
    }

    public override bool TeleportToRandomPositionAtLeftPart()
    {
        m_unitRoot.transform.localPosition = m_arenaRef.RandomPoint3AtLeftPart();
        return true;
    }

    /// <summary>
    /// Horizontal gap only; 0 when there is no target, the same value as a target at the same x.
    /// </summary>
    public override float DistanceToTargetEnemy()
    {
        if (m_targetUnit != null) {
            return (Mathf.Abs(m_targetUnit.CurrentPosition().x - CurrentPosition().x));
        }
        return 0.0f;
    }

    public override void FaceTargetEnemy()
    {
        if (m_targetUnit != null) {
            if (m_targetUnit.CurrentPosition().x > m_unitRoot.transform.localPosition.x) {
                SetUnitFacing(UnitDefine.UnitFacing.Right);
            } else {
                SetUnitFacing(UnitDefine.UnitFacing.Left);
            }
        }
    }

    public override UnitDefine.UnitFacing Facing()
    {
        return m_unitFacing;
    }

    public override void PlayRootAnimation(string name)
    {
        m_unitRoot.animation.Play(name);
    }

    public override void StopRootAnimation(string name)
    {
        m_unitRoot.animation.Stop(name);
    }

    /// <summary>
    /// Plays a body clip by name; the emotion layer is always set to its empty clip.
    /// </summary>
    public override void PlayUnitAnimation(string name)
    {
        m_bodySpriteAnimator.Play(name);
        if (m_emotionSpriteAnimator != null) {
            m_emotionSpriteAnimator.Play("None");
        }
    }

    /// <summary>
    /// Without forcePlay a clip already playing is left alone, so per-frame calls do not restart
    /// it; forcePlay always restarts it.
    /// </summary>
    public override void PlayUnitAnimation(UnitDefine.UnitAnimationType aniType, bool forcePlay)
    {
        if (forcePlay) {
            m_bodySpriteAnimator.Play(UnitDefine.UNIT_ANIMATION_NAMES[(int)aniType]);
            if (m_emotionSpriteAnimator != null) {
                // The emotion layer mirrors an attack clip half the time and the idle clip a third
                // of the time; for every other clip, or when the roll fails, it shows nothing.
                if (aniType == UnitDefine.UnitAnimationType.AtkA || aniType == UnitDefine.UnitAnimationType.AtkB || aniType == UnitDefine.UnitAnimationType.AtkC || aniType == UnitDefine.UnitAnimationType.AtkD) {
                    if (Util.RandomBool(0.5f)) {
                        m_emotionSpriteAnimator.Play(UnitDefine.UNIT_ANIMATION_NAMES[(int)aniType]);
                    } else {
                        m_emotionSpriteAnimator.Play("None");
                    }
                } else if (aniType == UnitDefine.UnitAnimationType.AtkStd) {
                    if (Util.RandomBool(0.33f)) {
                        m_emotionSpriteAnimator.Play(UnitDefine.UNIT_ANIMATION_NAMES[(int)aniType]);
                    } else {
                        m_emotionSpriteAnimator.Play("None");
                    }
                } else {
                    m_emotionSpriteAnimator.Play("None");
                }
            }
        } else {
            if (!m_bodySpriteAnimator.IsPlaying(UnitDefine.UNIT_ANIMATION_NAMES[(int)aniType])) {
                m_bodySpriteAnimator.Play(UnitDefine.UNIT_ANIMATION_NAMES[(int)aniType]);
                if (m_emotionSpriteAnimator != null) {
                    if (aniType == UnitDefine.UnitAnimationType.AtkA || aniType == UnitDefine.UnitAnimationType.AtkB || aniType == UnitDefine.UnitAnimationType.AtkC || aniType == UnitDefine.UnitAnimationType.AtkD) {
                        if (Util.RandomBool(0.5f)) {
                            m_emotionSpriteAnimator.Play(UnitDefine.UNIT_ANIMATION_NAMES[(int)aniType]);
                        } else {
                            m_emotionSpriteAnimator.Play("None");
                        }
                    } else if (aniType == UnitDefine.UnitAnimationType.AtkStd) {
                        if (Util.RandomBool(0.33f)) {
                            m_emotionSpriteAnimator.Play(UnitDefine.UNIT_ANIMATION_NAMES[(int)aniType]);
                        } else {
                            m_emotionSpriteAnimator.Play("None");
                        }
                    } else {
                        m_emotionSpriteAnimator.Play("None");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks only the body animator, by the name mapped from the animation type.
    /// </summary>
    public override bool UnitAnimationIsPlaying(UnitDefine.UnitAnimationType aniType)
    {
        return m_bodySpriteAnimator.IsPlaying(UnitDefine.UNIT_ANIMATION_NAMES[(int)aniType]);
    }

    /// <summary>
    /// Single-target skill hit for Atk times multiply, truncated: Atk 13 at 1.5 gives 19. It goes
    /// through TakeSkillDamage, so the target's feedback can reflect it; with no target nothing
    /// happens.
    /// </summary>
    public override void CauseSkillMultiplyDamageToTarget(
      float multiply,
      string hitParticleName,
      string hitSound,
      Color color)
    {
        if (m_targetUnit != null) {
            m_targetUnit.TakeSkillDamage(
              (int)(Atk() * multiply),
              color,
              true,
              hitParticleName,
              hitSound,
              UnitAggroRate(),
              this);
        }
    }

    /// <summary>
    /// Damages every enemy within range of the target's position (including the target, if the
    /// arena's query returns it) and returns them; with no target the list is empty.
    /// </summary>
    public override List<Unit> CauseSkillAoeMultiplyDamageToTarget(
      float multiply,
      string hitParticleName,
      string hitSound,
      float range,
      Color color)
    {
        // aoe check.
        List<Unit> aoeUnits = new List<Unit>();
        if (m_targetUnit != null) {
            aoeUnits = m_arenaRef.GetAllEnemiesInPositionRange((int)m_teamType, m_targetUnit.CurrentPosition(), range);
            foreach (Unit u in aoeUnits) {
                u.TakeSkillDamage(
                  (int)(Atk() * multiply),
                  color,
                  true,
                  hitParticleName,
                  hitSound,
                  UnitAggroRate(),
                  this);
            }
        }
        return aoeUnits;
    }

    /// <summary>
    /// Hits every enemy on the field and returns the sum of damage actually taken; feedback
    /// reflections and invulnerable hits add 0.
    /// </summary>
    public override int CauseSkillAoeMultiplyDamageToAllEnemies(float multiply,
      string hitParticleName,
      string hitSound,
      Color color)
    {
        int totalDamage = 0;
        List<Unit> aoeUnits = m_arenaRef.GetAllEnemies((int)m_teamType);
        foreach (Unit u in aoeUnits) {
            totalDamage += u.TakeSkillDamage(
              (int)(Atk() * multiply),
              color,
              true,
              hitParticleName,
              hitSound,
              UnitAggroRate(),
              this);
        }
        return totalDamage;
    }

    /// <summary>
    /// Hits enemies within range in the direction the unit faces from its own position and returns
    /// them.
    /// </summary>
    public override List<Unit> CauseSkillAoeMultiplyDamageToEnemiesInFront(float multiply,
      string hitParticleName,
      string hitSound,
      float range,
      Color color)
    {
        // aoe check.
        List<Unit> aoeUnits = m_arenaRef.GetAllEnemiesInPositionFacingRange((int)m_teamType, CurrentPosition(), range, Facing());
        foreach (Unit u in aoeUnits) {
            u.TakeSkillDamage(
              (int)(Atk() * multiply),
              color,
              true,
              hitParticleName,
              hitSound,
              UnitAggroRate(),
              this);
        }
        return aoeUnits;
    }

    /// <summary>
    /// Adds HP clamped at max. The number shown is the requested heal, not the amount gained. The
    /// particle is placed from the root, m_unitHeight up plus the hit-height offset.
    /// </summary>
    public override void TakeHeal(int heal, bool doubleScale, string particle)
    {
        HitNumKeeper.ShowHealNum(heal.ToString(), ColorDef.Chartreuse, SpriteWorldPosition() + new Vector3(0f,
        m_unitHeight + 5f, 0), doubleScale);
        ParticleKeeper.ShowParticle(particle,
            m_unitRoot.transform.position + new Vector3(0, m_unitHeight, 0) + new Vector3(0, m_projectileHitHeightFix, -1f));
        m_currentHP += heal;
        if (m_currentHP > m_maxHP) {
            m_currentHP = m_maxHP;
        }
        m_healthBar.SetHp(m_currentHP, m_maxHP);
        if (m_uiArenaTeamUnit != null) {
            m_uiArenaTeamUnit.SetHP(m_currentHP, m_maxHP);
        }
    }

    /// <summary>
    /// Visual projectile from the facing-dependent launch point to the target's hit height; damage
    /// is applied separately by the caller.
    /// </summary>
    public override void FireProjectileToTarget(string projectileName, bool isEffect)
    {
        // Only fire projectile when in attacking state.
        if (m_targetUnit != null) {
            Projectile.Fire(
              projectileName,
              m_bodySpriteAnimator.transform.position + m_projectileLaunchPositionFix[(int)m_unitFacing],
              m_targetUnit.SpriteWorldPosition() + new Vector3(0, m_targetUnit.ProjectileHitFix(), 0), isEffect);
        }
    }

    /// <summary>
    /// Reverse of FireProjectileToTarget: the projectile travels from the target to this unit's
    /// launch point.
    /// </summary>
    public override void FireProjectileFromTarget(string projectileName, bool isEffect)
    {
        if (m_targetUnit != null) {
            Projectile.Fire(
              projectileName,
              m_targetUnit.SpriteWorldPosition() + new Vector3(0, m_targetUnit.ProjectileHitFix(), 0),
              m_bodySpriteAnimator.transform.position + m_projectileLaunchPositionFix[(int)m_unitFacing], isEffect);
        }
    }

    // The particle's prefab as a new object; null when no such particle loads.
    private GameObject InstantiateParticle(string name)
    {
        Object prefab = Resources.Load(ResourcePath.ParticlePath + name);
        return prefab != null ? (GameObject)GameObject.Instantiate(prefab) : null;
    }

    /// <summary>
    /// Plays a particle parented to the body sprite so it follows the unit, placed slightly in
    /// front. Unlike MountParticle it does not check for an existing one, so repeated calls stack
    /// copies.
    /// </summary>
    public override void PlayParticle(string name, bool aboveHead)
    {
        if (!string.IsNullOrEmpty(name)) {
            GameObject particle = InstantiateParticle(name);
            if (particle != null) {
                particle.transform.parent = m_bodySpriteAnimator.transform;
                // Placed above the head at m_unitHeight, or at the hit-height offset otherwise.
                particle.transform.position = m_bodySpriteAnimator.transform.position
                + new Vector3(0, 0, -0.1f) + (aboveHead ? new Vector3(0, m_unitHeight, 0) : new Vector3(0, m_projectileHitHeightFix, 0));
                particle.name = name;
                ParticleSystem[] systems = particle.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem system in systems) {
                    system.Play();
                }
            }
        }
    }

    /// <summary>
    /// Places the particle at the offset picked by the facing's integer value, so fixedVecs needs
    /// an entry for each facing that can be set.
    /// </summary>
    public override void PlayParticle(string name, Vector3[] fixedVecs)
    {
        if (!string.IsNullOrEmpty(name)) {
            GameObject particle = InstantiateParticle(name);
            if (particle != null) {
                particle.transform.parent = m_bodySpriteAnimator.transform;
                particle.transform.position = m_bodySpriteAnimator.transform.position
                + fixedVecs[(int)m_unitFacing];
                particle.name = name;
                ParticleSystem[] systems = particle.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem system in systems) {
                    system.Play();
                }
            }
        }
    }

    public override void PlayParticleOnTarget(string name)
    {
        if (m_targetUnit != null) {
            m_targetUnit.PlayParticle(name, false);
        }
    }

    /// <summary>
    /// Screening order: debuffs are rejected while invulnerable, then stun, fear and seal are
    /// rejected for CC-resistant units. A non-stackable effect whose ID is already active refreshes
    /// that instance. Otherwise the new effect is added and started.
    /// </summary>
    public override void AddEffect(Effect effect)
    {
        // invulnerable can not take any debuff.
        if (effect.IsDebuff() && m_invulnerable) {
            EffectSpecific sfxSet = Hermes.GetEffectSpecific();
            Ekho.PlaySound(sfxSet.invulnerableHittedSound);
            HitNumKeeper.ShowImmune(SpriteWorldPosition() + new Vector3(0f, m_unitHeight + 5f, 0));
            return;
        }

        // Only these three IDs are screened against CC resistance; other crowd-control effects are
        // not checked here.
        if (effect.ID() == "stun" || effect.ID() == "fear" || effect.ID() == "seal") {
            if (IsResistToCC()) {
                EffectSpecific sfxSet = Hermes.GetEffectSpecific();
                Ekho.PlaySound(sfxSet.invulnerableHittedSound);
                HitNumKeeper.ShowImmune(SpriteWorldPosition() + new Vector3(0f, m_unitHeight + 5f, 0));
                return;
            }
        }
        // Stacking rules are per effect ID: stackable effects are always added as new instances.
        if (!effect.StackAble()) {
            foreach (Effect e in m_effects) {
                if (e.ID() == effect.ID()) {
                    // The existing instance takes the new duration and caster; the new effect
                    // object is discarded without OnStart being called.
                    e.RefreshTime(effect.DurationTime());
                    e.SwitchCasterUnit(effect.CasterUnit());
                    return;
                }
            }
            m_effects.Add(effect);
            effect.OnStart();
        } else {
            m_effects.Add(effect);
            effect.OnStart();
        }
    }

    /// <summary>
    /// Queries.
    /// </summary>
    public override Unit GetAnAllyWithLowestHPPercent()
    {
        return m_arenaRef.GetAnAllyWithLowestHPPercent((int)m_teamType);
    }

    public override Unit GetARandomAlly()
    {
        return m_arenaRef.GetRandomAlly((int)m_teamType);
    }

    public override List<Unit> GetAllEnemiesAttackingMe()
    {
        return m_arenaRef.GetAllEnemiesAttackingMe(this);
    }

    public override List<Unit> GetAllEnemies()
    {
        return m_arenaRef.GetAllEnemies((int)m_teamType);
    }

    public override List<Unit> GetEnemiesInPositionRange(Vector2 position, float range)
    {
        return m_arenaRef.GetAllEnemiesInPositionRange((int)m_teamType, position, range);
    }

    public override List<Unit> GetAllAllies()
    {
        return m_arenaRef.GetAllAllies((int)m_teamType);
    }

    public override List<Unit> GetDangerousEnemies(int count)
    {
        return m_arenaRef.GetDangerousEnemies(this, count);
    }

    public override List<Unit> GetAllEnemiesInFront(float range)
    {
        return m_arenaRef.GetAllEnemiesInPositionFacingRange((int)m_teamType, CurrentPosition(), range, Facing());
    }

    public override Unit GetAnAllyByRole(UnitDefine.Role role, bool forceReturn)
    {
        return m_arenaRef.GetAnAllyByRole((int)m_teamType, role, forceReturn);
    }

    public override void AssembleDoneStanding()
    {
    }

    /// <summary>
    /// True when the target is melee and is targeting this unit.
    /// </summary>
    public override bool TargetEnemyDanceable()
    {
        if (m_targetUnit != null) {
            if (m_targetUnit.TargetUnit() == this && m_targetUnit.UnitAttackAct() == UnitDefine.AttackAct.melee) {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// True when the target is melee, whatever it is targeting.
    /// </summary>
    public override bool TargetEnemyKiteable()
    {
        if (m_targetUnit != null) {
            if (m_targetUnit.UnitAttackAct() == UnitDefine.AttackAct.melee) {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Asks the arena for a tank x for this team and, if one exists, walks there at the current
    /// height.
    /// </summary>
    public override bool GetTankTargetPoint()
    {
        float x = 0f;
        if (m_arenaRef.GetTankPointX((int)m_teamType, ref x)) {
            m_targetPoint = new Vector2(x, CurrentPosition().y);
            m_hasATargetPoint = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// HP over max HP as a fraction: 45 of 60 gives 0.75.
    /// </summary>
    public override float HealthRate()
    {
        return ((float)m_currentHP / (float)m_maxHP);
    }

    public override float ManaRate()
    {
        return ((float)m_currentMP / (float)m_maxMP);
    }

    /// <summary>
    /// True when the horizontal gap exceeds range minus 5: with range 130, a gap over 125 counts.
    /// </summary>
    public override bool IsKeepKiteAttackRangeFromTargetEnemy()
    {
        if (m_targetUnit != null) {
            float moveThreshhold = m_rng - 5f;
            if (Mathf.Abs(CurrentPosition().x - TargetUnit().CurrentPosition().x) > moveThreshhold) {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Only fear and seal are queued to end at the next Run; stun survives damage.
    /// </summary>
    public override void BreakCCEffects()
    {
        foreach (Effect e in m_effects) {
            if (e.ID() == "fear" || e.ID() == "seal") {
                m_scheduledWearOffEffectThisFrame.Add(e);
            }
        }
    }

    /// <summary>
    /// Queues the first debuff found and plays the cleanse feedback; returns false when there is
    /// none.
    /// </summary>
    public override bool CleanseOneDebuffEffect()
    {
        foreach (Effect e in m_effects) {
            if (e.IsDebuff()) {
                m_scheduledWearOffEffectThisFrame.Add(e);
                PlayParticle("Cleansed", false);
                SoundSpecific sfxSet = Hermes.GetSoundSpecific();
                Ekho.PlaySound(sfxSet.m_cleansedSE);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Queues every debuff and plays the cleanse particle and sound once, only if at least one was
    /// found.
    /// </summary>
    public override void CleanseAllDebuffEffect()
    {
        bool playedFx = false;
        foreach (Effect e in m_effects) {
            if (e.IsDebuff()) {
                m_scheduledWearOffEffectThisFrame.Add(e);
                playedFx = true;
            }
        }
        if (playedFx) {
            PlayParticle("Cleansed", false);
            SoundSpecific sfxSet = Hermes.GetSoundSpecific();
            Ekho.PlaySound(sfxSet.m_cleansedSE);
        }
    }

    /// <summary>
    /// Queues the first Buff-type effect found and plays the dispel feedback; does nothing when
    /// there is none.
    /// </summary>
    public override void DispelOneBuffEffect()
    {
        foreach (Effect e in m_effects) {
            if (e.EffectType() == Effect.Type.Buff) {
                m_scheduledWearOffEffectThisFrame.Add(e);
                PlayParticle("Dispel", false);
                SoundSpecific sfxSet = Hermes.GetSoundSpecific();
                Ekho.PlaySound(sfxSet.m_dispelSE);
                break;
            }
        }
    }

    public override void UnSetAllUnitsTargetFromThisOne()
    {
        m_arenaRef.UnSetAllUnitsTargetFromThisOne(this);
    }

    /// <summary>
    /// Marks casting and starts the cast bar for the given seconds; TakeInterruptCasting only acts
    /// while this flag is set.
    /// </summary>
    public override void MarkStartCasting(float time)
    {
        m_isCasting = true;
        m_castBar.SetBarColor(ColorDef.Azure);
        m_castBar.DoCast(time);
    }

    public override void MarkStartCasting(float time, Color color)
    {
        m_isCasting = true;
        m_castBar.SetBarColor(color);
        m_castBar.DoCast(time);
    }

    /// <summary>
    /// Clears the casting flag and cancels the bar, whether the cast completed or was interrupted.
    /// </summary>
    public override void MarkEndCasting()
    {
        m_isCasting = false;
        m_castBar.InterruptCast();
    }


    /// <summary>
    /// True only if the target was casting and not immune to interrupts.
    /// </summary>
    public override bool InterruptTargetCasting()
    {
        if (m_targetUnit != null) {
            if (m_targetUnit.TakeInterruptCasting()) {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Truncated product: base 7 with factor 1.3 gives 9.
    /// </summary>
    public override int Atk()
    {
        return (int)(m_atk * m_atkModFactor);
    }
    /// <summary>
    /// Same truncation, and this value feeds the defense reduction in TakeDamage.
    /// </summary>
    public override int Def()
    {
        return (int)(m_def * m_defModFactor);
    }

    public override bool IsResistToCC()
    {
        return m_resistToCC;
    }

    public override bool IsImmuneToInterrupt()
    {
        return m_immueToInterrupt;
    }

    /// <summary>
    /// +10% aggro chance for attack speed up at 1 second.
    /// </summary>
    public override float UnitAggroRate()
    {
        // Default base rate defined by role, compare with 1.0 attack speed.
        return (UnitDefine.SWITCH_AGGRO_BASE_RATE[(int)m_role] * m_aSpd / UnitDefine.PRIME_ASPD);
    }

    /// <summary>
    /// Also clears any pending aggro switch, so an earlier roll cannot restore a target after this
    /// call.
    /// </summary>
    public override void UnSetTargetUnit()
    {
        m_targetUnit = null;
        m_hasAssignedAttackTarget = false;
        m_tempSwitchAggroUnit = null;
    }

    /// <summary>
    /// Pushes the target by amount in the direction this unit faces, only if the shifted point is
    /// legal; with no target, an illegal point or another facing it returns false.
    /// </summary>
    public override bool PushShiftTargetEnemy(float amount)
    {
        if (m_targetUnit != null) {
            if (m_unitFacing == UnitDefine.UnitFacing.Left) {
                if (m_arenaRef.IsPointLegal(m_targetUnit .CurrentPosition() + new Vector2(-amount, 0.0f))) {
                    m_targetUnit.ShiftOffset(-amount);
                    return true;
                }
                return false;
            } else {
                if (m_unitFacing == UnitDefine.UnitFacing.Right) {
                    if (m_arenaRef.IsPointLegal(m_targetUnit.CurrentPosition() + new Vector2(amount, 0.0f))) {
                        m_targetUnit.ShiftOffset(amount);
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Steps this unit forward by amount in its facing direction under the same legality rule.
    /// </summary>
    public override bool ForwardShift(float amount)
    {
        if (m_unitFacing == UnitDefine.UnitFacing.Left) {
            if (m_arenaRef.IsPointLegal(CurrentPosition() + new Vector2(-amount, 0.0f))) {
                ShiftOffset(-amount);
                return true;
            }
            return false;
        } else {
            if (m_unitFacing == UnitDefine.UnitFacing.Right) {
                if (m_arenaRef.IsPointLegal(CurrentPosition() + new Vector2(amount, 0.0f))) {
                    ShiftOffset(amount);
                    return true;
                }
                return false;
            }
            return false;
        }
    }

    public override void PlayArenaGlobalAnimation(Arena.GlobalAni ani)
    {
        m_arenaRef.PlayArenaGlobalAni(ani);
    }

    /// <summary>
    /// Exact equality with the maximum; regeneration and restores clamp to the maximum, so a full
    /// pool matches.
    /// </summary>
    public override bool IsManaFull()
    {
        if (m_currentMP == m_maxMP) {
            return true;
        }
        return false;
    }

    public override bool IsStamFull()
    {
        if (m_currentSP == m_maxSP) {
            return true;
        }
        return false;
    }

    public override bool HasEnemyNotAttackingMe()
    {
        return m_arenaRef.HasEnemyNotAttackingMe(this);
    }

    public override bool HasEnemyAttackingMe()
    {
        return m_arenaRef.HasEnemyAttackingMe(this);
    }

    public override bool HasCCedEnemy()
    {
        return m_arenaRef.HasCCedEnemy(this);
    }

    public override bool HasAllyHealthUnderRate(float rate)
    {
        return m_arenaRef.HasAllyHealthUnderRate(this, rate);
    }

    public override int EnemyCount()
    {
        return m_arenaRef.EnemyCount(this);
    }

    public override int AllyCount()
    {
        return m_arenaRef.AllyCount(this);
    }

    public override void SummonUnit(string unitID, int level)
    {
        m_arenaRef.SummonUnit(m_teamType, unitID, level);
    }

    public override void ExorcismTarget()
    {
        if (m_targetUnit != null) {
            m_targetUnit.TakeExorcism();
        }
    }

    /// <summary>
    /// Shows one of two localized lines picked at random, keyed by character ID, "_t_" and 0 or 1;
    /// a missing or empty string shows nothing.
    /// </summary>
    public override void DisplayTechArenaLine()
    {
        if (m_lineBubble != null) {
            int pickLineIndex = Random.Range(0, 2);
            string line = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.ArenaLines, GameDef.UsingLanguage, CharacterID() + "_t_" + pickLineIndex.ToString());
            if (!string.IsNullOrEmpty(line)) {
                m_lineBubble.DisplayLine(line, 2.5f);
            }
        }
    }

    /// <summary>
    /// Same as the tech line, with the "_s_" key part.
    /// </summary>
    public override void DisplaySpellArenaLine()
    {
        if (m_lineBubble != null) {
            int pickLineIndex = Random.Range(0, 2);
            string line = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.ArenaLines, GameDef.UsingLanguage, CharacterID() + "_s_" + pickLineIndex.ToString());
            if (!string.IsNullOrEmpty(line)) {
                m_lineBubble.DisplayLine(line, 2.5f);
            }
        }
    }
}
