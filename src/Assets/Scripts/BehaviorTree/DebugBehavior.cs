/*
 * Holds the leaf actions of the unit behavior trees: each one overrides Update, works through the
 * Blackboard it is given plus the Hermes settings and Ekho sound helpers, and returns SUCCESS or
 * FAILURE, never another status. The basic actions either always succeed or map a blackboard bool
 * straight to a status. Skill actions are split per skill into start, active, pre-active, fire and
 * end phases; those built with a level read per-level values from Hermes.GetSkillSpecific()
 * indexed by m_level. Each skill's end action calls SwitchToDefaultAI, and start actions that fail
 * to find a target call it at once while still reporting SUCCESS.
 */
using System;
using System.Collections.Generic;
using BehaviorEnum;
using UnityEngine;
using static UnitDefine;

#region Basic Action
/// <summary>
/// Asks the blackboard to plan its next step and always succeeds, which makes it the catch-all last
/// child of the wander selector.
/// </summary>
public class NothingToDoAction : Action {
    public NothingToDoAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        blackboard.PlanForSomething();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

/// <summary>
/// Fails unconditionally without touching the blackboard.
/// </summary>
public class FailureAction : Action {
    public FailureAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        return BehaviorEnum.BehaviorStatus.FAILURE;
    }
}

/// <summary>
/// Adds this frame's deltaTime to the idle total; the wander tree runs it only after
/// IsInIdleTimeCondition passes.
/// </summary>
public class IdleAction : Action {
    public IdleAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        blackboard.AddAccumulateIdleTime(deltaTime);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

/// <summary>
/// Succeeds without any side effect, unlike NothingToDoAction, which also calls PlanForSomething.
/// </summary>
public class DoNothingAction : Action {
    public DoNothingAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class MoveToTargetPointAction : Action {
    public MoveToTargetPointAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Any facing while moving and at the stop, no AtkStd on arrival, speed adjust 1.0.
        blackboard.MoveToTargetPoint(deltaTime, UnitFacing.Any, UnitFacing.Any, false, 1.0f);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class AssembleToTargetPointAction : Action {
    public AssembleToTargetPointAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Same as the plain move, but asks to stop facing Right and to play AtkStd on arrival.
        blackboard.MoveToTargetPoint(deltaTime, UnitFacing.Any, UnitFacing.Right, true, 1.0f);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class FormUpMoveToTargetPointAction : Action {
    public FormUpMoveToTargetPointAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Keeps facing Right both while moving and at the stop, with a speed adjust of 0.8 instead
        // of 1.0.
        blackboard.MoveToTargetPoint(deltaTime, UnitFacing.Right, UnitFacing.Right, false, 0.8f);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class TargetARandomEnemyAction : Action {
    public TargetARandomEnemyAction() {
    }
    /// <summary>
    /// SUCCESS only when the blackboard managed to target a random enemy.
    /// </summary>
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        if (blackboard.TargetARandomEnemy() == true) {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        } else {
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }
    }
}

public class TargetADangerousEnemyAction : Action {
    public TargetADangerousEnemyAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        if (blackboard.TargetADangerousEnemy() == true) {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        } else {
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }
    }
}

public class TargetAWeakEnemyAction : Action {
    public TargetAWeakEnemyAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        if (blackboard.TargetAWeakEnemy() == true) {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        } else {
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }
    }
}

public class MoveToTargetEnemyAtkRngAction : Action {
    public MoveToTargetEnemyAtkRngAction() {
    }
    /// <summary>
    /// Always succeeds, whether or not the unit actually moved this frame.
    /// </summary>
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        blackboard.MoveToTargetEnemyAtkRng(deltaTime);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class KeepNearDistanceFromTargetAction : Action {
    public KeepNearDistanceFromTargetAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        blackboard.KeepNearDistanceFromTarget(deltaTime);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class TryKeepMaxAttackRangeFromTargetEnemyAction : Action {
    public TryKeepMaxAttackRangeFromTargetEnemyAction() {
    }
    /// <summary>
    /// Unlike the other movement actions, this one passes on the blackboard's result and returns
    /// FAILURE when the range could not be kept.
    /// </summary>
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        if (blackboard.TryKeepMaxAttackRangeFromTargetEnemy(deltaTime)) {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        } else {
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }
    }
}

public class WaitAttackCoolDownAction : Action {
    public WaitAttackCoolDownAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Always SUCCESS; the waiting itself is left to the blackboard.
        blackboard.WaitAttackCoolDown();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
#endregion

#region unit action
public class SwipeWeaponAction : Action {
    public SwipeWeaponAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        blackboard.SwipeWeapon();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class StandByAction : Action {
    public StandByAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Plays AtkStd with forcePlay false; every default tree ends with this action as its last
        // fallback.
        blackboard.PlayUnitAnimation(UnitAnimationType.AtkStd, false);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class PlaySoundAction : Action {
    /// <summary>
    /// Starts empty and is replaced by the constructor argument, so the sound name is fixed for the
    /// action's lifetime.
    /// </summary>
    private string soundFileName = string.Empty;
    public PlaySoundAction(string fileName) {
        soundFileName = fileName;
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        Ekho.PlaySound(soundFileName);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class FaceTargetEnemyAction : Action {
    public FaceTargetEnemyAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        blackboard.FaceTargetEnemy();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class CastSkillAction : Action {
    /// <summary>
    /// Set once in the constructor; Update dereferences it without a null check, so it must not be
    /// null.
    /// </summary>
    private Skill m_skillRef;
    public CastSkillAction(Skill skill) {
        m_skillRef = skill;
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Status mirrors the result of Skill.Cast.
        if (m_skillRef.Cast() == true) {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        } else {
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }
    }
}

public class CastCombatItemAction : Action {
    private CombatItem m_combatItemRef;
    public CastCombatItemAction(CombatItem combatItem) {
        m_combatItemRef = combatItem;
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Same mapping as CastSkillAction, using the combat item's Cast result.
        if (m_combatItemRef.Cast() == true) {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        } else {
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }
    }
}

public class GetTankTargetPointAction : Action {
    public GetTankTargetPointAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // SUCCESS only when the blackboard could get a tank target point.
        if (blackboard.GetTankTargetPoint() == true) {
            return BehaviorEnum.BehaviorStatus.SUCCESS;
        } else {
            return BehaviorEnum.BehaviorStatus.FAILURE;
        }
    }
}
#endregion

#region skill action
public class Skill_00900101_StartAction : Action {
    public Skill_00900101_StartAction() {
        
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        bool playAnimationAndParticle = false;

        // Summoned enemies take priority; because of the else-if, TargetAWeakEnemy is only tried
        // when that fails.
        if (blackboard.TargetASummonedEnemy() == true) {
            playAnimationAndParticle = true;
        } else if (blackboard.TargetAWeakEnemy() == true) {
            playAnimationAndParticle = true;
        }

        if (playAnimationAndParticle) {
            blackboard.PlayUnitAnimation("SkillA");

            blackboard.PlayParticle("CastTechnique", false);
            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_castTechSE);
        } else {
            blackboard.SwitchToDefaultAI();
        }
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900101_FireAction : Action {
    /// <summary>
    /// Selects the entry in each per-level table, so it must be in range for the s00900101 tables.
    /// </summary>
    int m_level;
    public Skill_00900101_FireAction(int level) {
        m_level = level;
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00900101_atkMultiply[m_level], skillSpecific.s00900101_hitParticle, skillSpecific.s00900101_hitSound, Color.yellow);
        blackboard.FaceTargetEnemy();
        blackboard.FireProjectileToTarget("arrow", false);
        // The && chain means the random slow-motion roll only happens when the target exists and
        // its HP is zero or below, such as right after the damage above.
        if (blackboard.TargetUnit() != null && blackboard.TargetUnit().CurrentHP() <= 0 && TheStar.ExecuteRandomSlowMotion()) {
            blackboard.DisplayTechArenaLine();
        }
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900101_EndAction : Action {
    public Skill_00900101_EndAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Runs ExorcismTarget before returning control to the default AI.
        blackboard.ExorcismTarget();
        blackboard.SwitchToDefaultAI();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900102_StartAction : Action {
    public Skill_00900102_StartAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        if (blackboard.TargetARandomEnemy()) {
            blackboard.PlayUnitAnimation("SkillB");
            blackboard.PlayParticle("CastSpell", false);
            // Opens a 1.75 second cast mark that Skill_00900102_EndAction closes with
            // MarkEndCasting.
            blackboard.MarkStartCasting(1.75f);
            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_castSpellSE);
        } else {
            blackboard.SwitchToDefaultAI();
        }
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900102_ActiveAction : Action {
    public Skill_00900102_ActiveAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // Plays the start particle at two fixed points mirrored on the x axis, (15.5, -4, 0) and
        // (-15.5, -4, 0).
        blackboard.PlayParticle(skillSpecific.s00900102_startParticle, new Vector3[] { new Vector3(15.5f, -4f, 0), new Vector3(-15.5f, -4f, 0) });
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900102_EndAction : Action {
    int m_level;
    public Skill_00900102_EndAction(int level) {
        m_level = level;
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.PlayParticleOnTarget(skillSpecific.s00900102_hitParticle);

        // Empty particle and sound names are passed because the hit particle was just played on
        // the target and the hit sound is played once below; the 90 range and blue tint are fixed.
        // Each unit in the returned list then loses one buff.
        List<Unit> aoeTargetList = blackboard.CauseSkillAoeMultiplyDamageToTarget(skillSpecific.s00900102_atkMultiply[m_level], string.Empty, string.Empty, 90f, Color.blue);
        foreach (Unit unit in aoeTargetList) {
            unit.DispelOneBuffEffect();
        }

        if (TheStar.ExecuteRandomSlowMotion()) {
            blackboard.DisplaySpellArenaLine();
        }
        Ekho.PlaySound(skillSpecific.s00900102_hitSound);

        blackboard.MarkEndCasting();

        // Closes the cast mark first, then hands control back to the default AI.
        blackboard.SwitchToDefaultAI();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900201_StartAction : Action {
    public Skill_00900201_StartAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        if (blackboard.TargetADangerousEnemy()) {
            // Tweens over 0.38 seconds to 55 units from the chosen target; the returned bool is
            // ignored.
            blackboard.iTweenMoveToTargetEnemy(0.38f, 55f);
            // The slow-motion roll only happens when the target's own target is not this unit; the
            // cast to Unit requires this blackboard to be a Unit.
            if (blackboard.TargetUnit() != null && blackboard.TargetUnit().TargetUnit() != (Unit)blackboard && TheStar.ExecuteRandomSlowMotion()) {
                blackboard.DisplayTechArenaLine();
            }

			blackboard.PlayUnitAnimation("SkillA");
            blackboard.PlayRootAnimation("jump");
            blackboard.PlayParticle("CastTechnique", false);
            SoundSpecific ss = Hermes.GetSoundSpecific();
            Ekho.PlaySound(ss.m_castTechSE);
        } else {
            blackboard.SwitchToDefaultAI();
        }
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900201_EndAction : Action {
    int m_level;
    public Skill_00900201_EndAction(int level) {
        m_level = level;
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00900201_atkMultiply[m_level], skillSpecific.s00900201_hitParticle, skillSpecific.s00900201_hitSound, Color.yellow);
        if (blackboard.TargetUnit() != null) {
            // Taunts the target, with this unit as source, for the per-level duration; the null
            // check covers the case where no target is set.
            blackboard.TargetUnit().AddEffect(new Effect_Taunted((Unit)blackboard, blackboard.TargetUnit(), skillSpecific.s00900201_effectTime[m_level]));
        }
        blackboard.SwitchToDefaultAI();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900202_StartAction : Action {
    int m_level;
    public Skill_00900202_StartAction(int level) {
        m_level = level;
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
		blackboard.PlayUnitAnimation("SkillB");

        blackboard.PlayParticle("CastSpell", false);
        // The arena line needs both health below half, such as 0.4, and a successful slow-motion
        // roll; at 0.5 or above the roll is skipped entirely.
        if (blackboard.HealthRate() < 0.5f && TheStar.ExecuteRandomSlowMotion()) {
            blackboard.DisplaySpellArenaLine();
        }
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        // Grants this unit invulnerability for the per-level duration from s00900202_effectTime;
        // no target is needed.
        blackboard.AddEffect(new Effect_Invulnerable((Unit)blackboard, skillSpecific.s00900202_effectTime[m_level]));
        SoundSpecific ss = Hermes.GetSoundSpecific();
        Ekho.PlaySound(ss.m_castSpellSE);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900202_EndAction : Action {
    public Skill_00900202_EndAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        blackboard.SwitchToDefaultAI();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900301_ActiveAction : Action {
    public Skill_00900301_ActiveAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Only relocates to the left part when there is a current target; otherwise nothing moves,
        // but the action still succeeds.
        if (blackboard.TargetUnit() != null) {
            blackboard.iTweenMoveToRandomPositionAtLeftPart(0.4f);
        }
        
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900301_PreActiveAction : Action {
    int m_level;
    public Skill_00900301_PreActiveAction(int level) {
        m_level = level;
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        if (blackboard.TargetUnit() != null) {
            SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
            // Teleports onto the target at zero distance, then damages it, stuns it for 0.5
            // seconds and clears its target.
            blackboard.TeleportToTargetEnemy(0f);
            blackboard.PlayParticle(skillSpecific.s00900301_activeParticle, true);
            blackboard.PlayRootAnimation("ambush");
            blackboard.CauseSkillMultiplyDamageToTarget(skillSpecific.s00900301_atkMultiply[m_level], skillSpecific.s00900301_hitParticle, skillSpecific.s00900301_hitSound, Color.yellow);
            if (TheStar.ExecuteRandomSlowMotion()) {
                blackboard.DisplayTechArenaLine();
            }
            blackboard.TargetUnit().AddEffect(new Effect_Stun((Unit)blackboard, blackboard.TargetUnit(), 0.5f));
            // Runs after the stun is added, so the stunned unit also drops whatever it was
            // targeting.
            blackboard.TargetUnit().UnSetTargetUnit();
        } else {
            // With no target, the unit only teleports to a random spot on the left part and deals
            // no damage.
            blackboard.TeleportToRandomPositionAtLeftPart();
        }
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900301_StartAction : Action {
    public Skill_00900301_StartAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        // Picks SkillA2 when an enemy attacking this unit could be targeted and SkillA1 otherwise;
        // both paths go on to the same particle and sound.
        if (blackboard.TargetAnEnemyAttackingMe()) {
            blackboard.PlayUnitAnimation("SkillA2");
        } else {
            blackboard.PlayUnitAnimation("SkillA1");
        }
        
        blackboard.PlayParticle("CastTechnique", false);
        SoundSpecific ss = Hermes.GetSoundSpecific();
        Ekho.PlaySound(ss.m_castTechSE);
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900301_EndAction : Action {
    public Skill_00900301_EndAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        blackboard.SwitchToDefaultAI();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900302_ActiveAction : Action {
    int m_level;
    public Skill_00900302_ActiveAction(int level) {
        m_level = level;
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();

        // One projectile, poison, hit sound and interrupt per enemy; an empty list does nothing
        // and skips the arena line.
        List<Unit> targetEnemyList = blackboard.GetAllEnemies();
        foreach (Unit target in targetEnemyList) {
            Projectile.Fire(skillSpecific.s00900302_projectileName,
                            blackboard.SpriteWorldPosition(),
                            target.SpriteWorldPosition(),
                            false);
            // Poison strength is the per-level multiplier times this unit's Atk, so 0.5 with Atk
            // 200 gives 100, lasting s00900302_effectTime[m_level].
            target.AddEffect(new Effect_Poison((Unit)blackboard,
                                               target,
                                               skillSpecific.s00900302_effectTime[m_level],
                                               skillSpecific.s00900302_atkMultiply[m_level] * blackboard.Atk(),
                                               1.0f));
            Ekho.PlaySound(skillSpecific.s00900302_hitSound);
            // Each enemy in the list has its cast interrupted, not only the current target.
            target.TakeInterruptCasting();
        }
        // The arena line needs at least two enemies hit plus a successful slow-motion roll.
        if (targetEnemyList.Count > 1 && TheStar.ExecuteRandomSlowMotion()) {
            blackboard.DisplaySpellArenaLine();
        }
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}

public class Skill_00900302_EndAction : Action {
    public Skill_00900302_EndAction() {
    }
    protected override BehaviorEnum.BehaviorStatus Update(Blackboard blackboard, float deltaTime) {
        blackboard.SwitchToDefaultAI();
        return BehaviorEnum.BehaviorStatus.SUCCESS;
    }
}
#endregion
