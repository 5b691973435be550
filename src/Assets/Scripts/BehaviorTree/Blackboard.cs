/*
 * Defines the abstract interface through which behavior-tree actions read and drive a single unit:
 * idle timing, target points and movement, enemy and ally selection, repositioning by tween or
 * teleport, animation and particles, skill damage, effects, casting marks and stat queries.
 * Actions call these members from their Update with the frame's deltaTime and turn the boolean
 * results into SUCCESS or FAILURE. Skill actions cast the blackboard to Unit to pass it as an
 * effect source, so any concrete blackboard handed to them must also be a Unit.
 */
using System.Collections.Generic;
using static UnitDefine;
using UnityEngine;

public abstract class Blackboard {
    /// <summary>
    /// Protected, so only a subclass can create a blackboard.
    /// </summary>
    protected Blackboard() {
    }

    /// <summary>
    /// IdleAction passes each frame's deltaTime here, so the accumulated total grows by the time
    /// spent in the idle branch.
    /// </summary>
    public abstract void AddAccumulateIdleTime(float time);

    public abstract float AccumulateIdleTime();

    public abstract float TargetIdleTime();

    /// <summary>
    /// Called by NothingToDoAction, the last fallback of the wander tree.
    /// </summary>
    public abstract void PlanForSomething();

    public abstract bool HasTargetPoint();

    public abstract bool HasAssignedATargetPoint();

    public abstract bool IsReachCurrentTargetPoint();

    public abstract Vector2 TargetPoint();

    public abstract Vector2 CurrentPosition();

    public abstract Vector3 WorldPosition();

    public abstract Vector3 SpriteWorldPosition();

    /// <summary>
    /// Callers vary only these arguments: plain moves pass Any, Any, false and 1.0; assembling
    /// passes Right as stopFacing together with true; forming up passes Right for both facings and
    /// 0.8.
    /// </summary>
    public abstract void MoveToTargetPoint(float deltaTime, UnitFacing facing, UnitFacing stopFacing, bool playAtkStdWhenStop, float speedAdjust);

    public abstract bool HasACurrentTargetEnemy();

    /// <summary>
    /// The parameterless overload is the one the random-target actions call; they map a true result
    /// to SUCCESS.
    /// </summary>
    public abstract bool TargetARandomEnemy();

    public abstract bool TargetARandomEnemy(bool ignoreTaunt);

    public abstract bool TargetADangerousEnemy();

    public abstract bool TargetAWeakEnemy();

    public abstract bool TargetACastingEnemy();

    public abstract bool TargetAnEnemyAttackingMe();

    public abstract bool TargetAHealthyEnemy();

    public abstract bool TargetAnEnemyWithEffect(string effectID);

    public abstract bool TargetASummonedEnemy();

    public abstract bool TargetUnitInAtkRange();

    public abstract bool TargetUnitTooNear();

    /// <summary>
    /// Can be null; every caller in the actions checks for null before reading the unit's HP,
    /// target or effects.
    /// </summary>
    public abstract Unit TargetUnit();

    public abstract void MoveToTargetEnemyAtkRng(float deltaTime);

    public abstract void KeepNearDistanceFromTarget(float deltaTime);

    public abstract bool TryKeepMaxAttackRangeFromTargetEnemy(float deltaTime);

    public abstract bool AttackIsCoolingDown();

    public abstract void WaitAttackCoolDown();

    public abstract bool IsSwipingWeapon();

    public abstract void SwipeWeapon();

    public abstract void SwitchToDefaultAI();

    /// <summary>
    /// The iTween and teleport methods return a bool that the skill actions ignore.
    /// </summary>
    public abstract bool iTweenMoveToTargetEnemy(float time, float distanceToTargetEnemy);

    public abstract bool iTweenMoveTargetEnemyToMe(float time, float distanceToTargetEnemy);

    public abstract bool iTweenMoveTargetToRandomPosition(float time);

    public abstract bool iTweenMoveToRandomPositionAtLeftPart(float time);

    public abstract bool iTweenMoveToHorizontalDistance(float time, float distance, UnitFacing unitFacing);

    public abstract bool TeleportToTargetEnemy(float distanceToTargetEnemy);

    public abstract bool TeleportToRandomPosition();

    public abstract bool TeleportToRandomPositionAtLeftPart();

    public abstract float DistanceToTargetEnemy();

    public abstract void FaceTargetEnemy();

    public abstract UnitFacing Facing();

    public abstract void PlayRootAnimation(string name);

    public abstract void StopRootAnimation(string name);

    public abstract void PlayUnitAnimation(string name);

    public abstract void PlayUnitAnimation(UnitAnimationType aniType, bool forcePlay);

    public abstract bool UnitAnimationIsPlaying(UnitDefine.UnitAnimationType aniType);

    /// <summary>
    /// Skill actions pass a per-level multiplier from the SkillSpecific tables plus a tint color,
    /// yellow for the single-target technique hits and blue for the spell AoE.
    /// </summary>
    public abstract void CauseSkillMultiplyDamageToTarget(float multiply, string hitParticleName, string hitSound, Color color);

    /// <summary>
    /// The returned list holds the units hit; Skill_00900102_EndAction dispels one buff from each
    /// of them.
    /// </summary>
    public abstract List<Unit> CauseSkillAoeMultiplyDamageToTarget(float multiply, string hitParticleName, string hitSound, float range, Color color);

    public abstract int CauseSkillAoeMultiplyDamageToAllEnemies(float multiply, string hitParticleName, string hitSound, Color color);

    public abstract List<Unit> CauseSkillAoeMultiplyDamageToEnemiesInFront(float multiply, string hitParticleName, string hitSound, float range, Color color);

    public abstract void TakeHeal(int heal, bool doubleScale, string particle);

    public abstract void FireProjectileToTarget(string projectileName, bool isEffect);

    public abstract void FireProjectileFromTarget(string projectileName, bool isEffect);

    public abstract void PlayParticle(string name, bool aboveHead);

    /// <summary>
    /// Overload taking explicit positions; Skill_00900102_ActiveAction passes two points mirrored
    /// on the x axis.
    /// </summary>
    public abstract void PlayParticle(string name, Vector3[] fixedVecs);

    public abstract void PlayParticleOnTarget(string name);

    public abstract void AddEffect(Effect effect);

    public abstract Unit GetAnAllyWithLowestHPPercent();

    public abstract Unit GetARandomAlly();

    public abstract List<Unit> GetAllEnemiesAttackingMe();

    public abstract List<Unit> GetAllEnemies();

    public abstract List<Unit> GetEnemiesInPositionRange(Vector2 position, float range);

    public abstract List<Unit> GetAllAllies();

    public abstract List<Unit> GetDangerousEnemies(int count);

    public abstract List<Unit> GetAllEnemiesInFront(float range);

    public abstract Unit GetAnAllyByRole(Role role, bool forceReturn);

    public abstract void AssembleDoneStanding();

    public abstract bool TargetEnemyDanceable();

    public abstract bool TargetEnemyKiteable();

    public abstract bool GetTankTargetPoint();

    public abstract float HealthRate();

    public abstract float ManaRate();

    public abstract bool IsKeepKiteAttackRangeFromTargetEnemy();

    public abstract void BreakCCEffects();

    public abstract bool CleanseOneDebuffEffect();

    public abstract void CleanseAllDebuffEffect();

    public abstract void DispelOneBuffEffect();

    public abstract void UnSetAllUnitsTargetFromThisOne();

    /// <summary>
    /// Skill_00900102 opens a 1.75 second cast here and closes it with MarkEndCasting in its end
    /// action.
    /// </summary>
    public abstract void MarkStartCasting(float time);

    public abstract void MarkStartCasting(float time, Color color);

    public abstract void MarkEndCasting();

    public abstract bool InterruptTargetCasting();

    /// <summary>
    /// Skill_00900302 scales this by a per-level multiplier to get its poison amount.
    /// </summary>
    public abstract int Atk();

    public abstract int Def();

    public abstract bool IsResistToCC();

    public abstract bool IsImmuneToInterrupt();

    public abstract float UnitAggroRate();

    public abstract void UnSetTargetUnit();

    public abstract bool PushShiftTargetEnemy(float amount);

    public abstract bool ForwardShift(float amount);

    public abstract void PlayArenaGlobalAnimation(Arena.GlobalAni ani);

    public abstract bool IsManaFull();

    public abstract bool IsStamFull();

    public abstract bool HasEnemyNotAttackingMe();

    public abstract bool HasEnemyAttackingMe();

    public abstract bool HasCCedEnemy();

    public abstract bool HasAllyHealthUnderRate(float rate);

    public abstract int EnemyCount();

    public abstract int AllyCount();

    public abstract void SummonUnit(string unitID, int level);

    public abstract void ExorcismTarget();

    public abstract void DisplayTechArenaLine();

    public abstract void DisplaySpellArenaLine();
}
