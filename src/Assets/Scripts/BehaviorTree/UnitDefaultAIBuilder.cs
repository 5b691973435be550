/*
 * Builds the default behavior tree for a unit from its UnitAIType: a static constructor fills a
 * type-to-builder dictionary once, and GetUnitDefaultAI looks up the builder and invokes it with
 * the caller's extra behaviors. Every player and enemy builder adds those extra behaviors first in
 * its root Selector, ahead of the built-in branches, and ends with StandByAction as the fallback.
 * The wanderer tree ignores the list.
 */
using System.Collections.Generic;
using UnityEngine;

public static class UnitDefaultAIBuilder {
    public enum UnitAIType {
        Wanderer,
        Tanker,
        DPSer,
        Supporter,
        EnemyDPSer,
    }

    /// <summary>
    /// Each builder receives the caller's extra behaviors and returns the root node it built.
    /// </summary>
    private delegate Behavior BehaviourBuilderDelegate(List<Behavior> behaviorList);

    private static Dictionary<UnitAIType, BehaviourBuilderDelegate> m_bbDelegateDic;

    static UnitDefaultAIBuilder() {
        // All five enum values are mapped, so the null return below is only reached for an
        // undefined value, such as one cast from an int.
        Dictionary<UnitAIType, BehaviourBuilderDelegate> d = new Dictionary<UnitAIType, BehaviourBuilderDelegate>();
        d[UnitAIType.Wanderer] = WanderSelector;
        d[UnitAIType.Tanker] = PlayerTankerBuilder;
        d[UnitAIType.DPSer] = PlayerDPSerBuilder;
        d[UnitAIType.Supporter] = PlayerSupporterBuilder;
        d[UnitAIType.EnemyDPSer] = EnemyDPSerBuilder;
        m_bbDelegateDic = d;
    }

    public static Behavior GetUnitDefaultAI(UnitAIType unitAIType, List<Behavior> behaviorList) {
        if (m_bbDelegateDic.ContainsKey(unitAIType) == true) {
            // Each call builds new nodes, but the behaviors in behaviorList are added as they are,
            // so passing the same list for two units shares those instances.
            return m_bbDelegateDic[unitAIType].Invoke(behaviorList);
        }

        return null;
    }

    private static Behavior WanderSelector(List<Behavior> behaviorList) {
        // Tried in order: keep idling while the idle-time condition holds, else walk to a target
        // point, else NothingToDoAction.
        Selector s = new Selector();

        Sequence idle = new Sequence();
        idle.AddChild(new IsInIdleTimeCondition())
            .AddChild(new IdleAction());

        Sequence walk = new Sequence();
        walk.AddChild(new HasTargetPointCondition())
            .AddChild(new MoveToTargetPointAction());

        s.AddChild(idle)
         .AddChild(walk)
         .AddChild(new NothingToDoAction());

        return s;
    }

    #region player unit AI constructing
    private static Behavior PlayerTankerBuilder(List<Behavior> behaviorList) {
        Sequence walk = new Sequence();
        walk.AddChild(new HasAssignedATargetPointCondition())
            .AddChild(new MoveToTargetPointAction());
        Sequence attack = new Sequence();
        // Acquires a dangerous target on an interval, then requires a current target before
        // running the tanker combat selector.
        attack.AddChild(GeneralUnitBehaviorBuilder.AcquireDangerousTargetPerIntervalSelector())
              .AddChild(new HasACurrentTargetEnemyCondition())
              .AddChild(GeneralUnitBehaviorBuilder.TankerCombatSelector());

        Selector s = new Selector();

        // Caller behaviors are added before walk, so they take priority over moving and fighting.
        foreach (Behavior bi in behaviorList) {
            s.AddChild(bi);
        }

        // IsSwipingWeaponCondition sits ahead of attack, so while it succeeds the attack branch is
        // not reached; StandByAction comes last.
        s.AddChild(walk)
         .AddChild(new IsSwipingWeaponCondition())
         .AddChild(attack)
         .AddChild(new StandByAction());
        return s;
    }

    private static Behavior PlayerDPSerBuilder(List<Behavior> behaviorList) {
        Sequence walk = new Sequence();
        walk.AddChild(new HasAssignedATargetPointCondition())
            .AddChild(new MoveToTargetPointAction());
        Sequence attack = new Sequence();
        // Same layout as the tanker, but it targets weak enemies and fights with the ranger combat
        // selector.
        attack.AddChild(GeneralUnitBehaviorBuilder.AcquireWeakTargetPerIntervalSelector())
              .AddChild(new HasACurrentTargetEnemyCondition())
              .AddChild(GeneralUnitBehaviorBuilder.RangerCombatSelector());

        Selector s = new Selector();

        foreach (Behavior bi in behaviorList) {
            s.AddChild(bi);
        }

        s.AddChild(walk)
         .AddChild(new IsSwipingWeaponCondition())
         .AddChild(attack)
         .AddChild(new StandByAction());
        return s;
    }

    private static Behavior PlayerSupporterBuilder(List<Behavior> behaviorList) {
        Sequence walk = new Sequence();
        walk.AddChild(new HasAssignedATargetPointCondition())
            .AddChild(new MoveToTargetPointAction());

        Sequence attack = new Sequence();
        // Same layout again, with random targets and the ranger combat selector.
        attack.AddChild(GeneralUnitBehaviorBuilder.AcquireRandomTargetPerIntervalSelector())
              .AddChild(new HasACurrentTargetEnemyCondition())
              .AddChild(GeneralUnitBehaviorBuilder.RangerCombatSelector());

        Selector s = new Selector();
        foreach (Behavior bi in behaviorList) {
            s.AddChild(bi);
        }

        s.AddChild(walk)
         .AddChild(new IsSwipingWeaponCondition())
         .AddChild(attack)
         .AddChild(new StandByAction());
        return s;
    }

    #endregion

    #region enemy unit AI constructing
    private static Behavior EnemyDPSerBuilder(List<Behavior> behaviorList) {
        // Enemies have no walk branch; they only pick a random target when they have none and then
        // assault it.
        Selector attack = new Selector();

        Sequence assault = new Sequence();
        assault.AddChild(GeneralUnitBehaviorBuilder.AcquireRandomTargetIfNoTargetSelector())
               .AddChild(new HasACurrentTargetEnemyCondition())
               .AddChild(GeneralUnitBehaviorBuilder.AssaultTargetSelector());

        foreach (Behavior bi in behaviorList) {
            attack.AddChild(bi);
        }

        attack.AddChild(new IsSwipingWeaponCondition())
              .AddChild(assault)
              .AddChild(new StandByAction());

        return attack;
    }
    #endregion
}
