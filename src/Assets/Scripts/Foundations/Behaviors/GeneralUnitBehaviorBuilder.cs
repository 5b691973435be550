/*
 * Builds the behavior trees for general unit AI from Selector, Sequence, condition, action and
 * decorator nodes. These cover wanderer and runner movement, formation and assembly moves, target
 * acquisition, and melee, tank and ranged combat. Each method returns a newly built tree, and the
 * combat selectors embed fresh copies of AssaultTargetSelector as their fallback. Conditions guard
 * the action after them inside a Sequence, and a Selector lists alternatives in priority order,
 * several of them ending in a catch-all action.
 */
using UnityEngine;

public static class GeneralUnitBehaviorBuilder
{
	/// <summary>
	/// Returns null instead of a tree, so a caller gets no behavior at all from this builder.
	/// </summary>
	public static Behavior NullAI()
	{
		return null;
	}
	
	/// <summary>
	/// Priority order: idle while the idle-time condition holds, then move to a target point, then
	/// NothingToDoAction when neither branch succeeds.
	/// </summary>
	public static Behavior WandererBehaviorSelector()
	{
		Selector selector = new Selector();
		
		{
			Sequence sequence = new Sequence();
			sequence.AddChild(new IsInIdleTimeCondition())
					.AddChild(new IdleAction());

			selector.AddChild(sequence);
		}
		
		// 1. find a target point to go
		{
			Sequence sequence = new Sequence();
			sequence.AddChild(new HasTargetPointCondition())                                // 1. find a point to go
					.AddChild(new MoveToTargetPointAction());

			selector.AddChild(sequence);
		}
		
		selector.AddChild(new NothingToDoAction());

		return selector;
	}
	
	/// <summary>
	/// The same tree as the wanderer without the idle branch, so a runner goes straight for a
	/// target point whenever one exists.
	/// </summary>
	public static Behavior RunnerBehaviorSelector()
	{
		Selector selector = new Selector();

		// 1. find a target point to go
		{
			Sequence sequence = new Sequence();
			sequence.AddChild(new HasTargetPointCondition())
					.AddChild(new MoveToTargetPointAction());

			selector.AddChild(sequence);
		}

		selector.AddChild(new NothingToDoAction());

		return selector;
	}
	
	/// <summary>
	/// FormUpSequence and AssembleSequence share the target-point check and differ only in the move
	/// action; being plain sequences, they have no fallback when there is no target point.
	/// </summary>
	public static Behavior FormUpSequence()
	{
		Sequence sequence = new Sequence();
		
		sequence.AddChild(new HasTargetPointCondition())
				.AddChild(new FormUpMoveToTargetPointAction());
		
		return sequence;
	}
	
	public static Behavior AssembleSequence()
	{
		Sequence sequence = new Sequence();
		
		sequence.AddChild(new HasTargetPointCondition())
				.AddChild(new AssembleToTargetPointAction());
		
		return sequence;
	}
	
	/// <summary>
	/// The selector stops at its first success, so TargetARandomEnemyAction runs only when
	/// HasACurrentTargetEnemyCondition fails, and an existing target is kept.
	/// </summary>
	public static Behavior AcquireRandomTargetIfNoTargetSelector()
	{
		Selector selector = new Selector();
		
		selector.AddChild(new HasACurrentTargetEnemyCondition()) // 1. has a target
				.AddChild(new TargetARandomEnemyAction());; // 2. target a target
		
		return selector;
	}
	
	/// <summary>
	/// The first branch picks a target at once when there is none; otherwise the second branch
	/// retargets a random enemy under a decorator with bounds of 3 and 4 and SUCCESS as its status.
	/// </summary>
	public static Behavior AcquireRandomTargetPerIntervalSelector()
	{
		Selector selector = new Selector();
		
		Sequence sequence = new Sequence();
		sequence.AddChild(new InvertDecorator(new HasACurrentTargetEnemyCondition()))   // 1. don't have a target
				.AddChild(new TargetARandomEnemyAction());                              // 2. target a random enemy
		
		selector.AddChild(sequence)
				.AddChild(new LimitRandomRangeRateDecorator(new TargetARandomEnemyAction(), 3f, 4f, BehaviorEnum.BehaviorStatus.SUCCESS));
		
		return selector;
	}
	
	/// <summary>
	/// Same structure as the random version, but with the dangerous-enemy action and tighter bounds
	/// of 2 and 3.
	/// </summary>
	public static Behavior AcquireDangerousTargetPerIntervalSelector()
	{
		Selector selector = new Selector();
		
		Sequence sequence = new Sequence();
		sequence.AddChild(new InvertDecorator(new HasACurrentTargetEnemyCondition()))   // 1. don't have a target
				.AddChild(new TargetADangerousEnemyAction());                              // 2. target a dangerous enemy
		
		selector.AddChild(sequence)
				.AddChild(new LimitRandomRangeRateDecorator(new TargetADangerousEnemyAction(), 2f, 3f, BehaviorEnum.BehaviorStatus.SUCCESS));
		
		return selector;
	}
	
	/// <summary>
	/// Same structure again, with the weak-enemy action and bounds of 3 and 4.
	/// </summary>
	public static Behavior AcquireWeakTargetPerIntervalSelector()
	{
		Selector selector = new Selector();
		
		Sequence sequence = new Sequence();
		sequence.AddChild(new InvertDecorator(new HasACurrentTargetEnemyCondition()))   // 1. don't have a target
				.AddChild(new TargetAWeakEnemyAction());                              // 2. target a weak enemy
		
		selector.AddChild(sequence)
				.AddChild(new LimitRandomRangeRateDecorator(new TargetAWeakEnemyAction(), 3f, 4f, BehaviorEnum.BehaviorStatus.SUCCESS));
		
		return selector;
	}
	
	/// <summary>
	/// Melee loop: close the distance when the target is out of range; otherwise either handle the
	/// attack cooldown or swipe the weapon.
	/// </summary>
	public static Behavior AssaultTargetSelector()
	{
		Selector selector = new Selector();
		
		// 1. move to target enemy
		{
			Sequence sequence = new Sequence();
			sequence.AddChild(new InvertDecorator(new TargetEnemyInAtkRangeCondition()))    // 1. target outside my attacking range
					.AddChild(new MoveToTargetEnemyAtkRngAction());

			selector.AddChild(sequence);
		}
		
		// 2. wait for the attack or swipe it.
		{
			Selector selectorAtkOrSwipe = new Selector();

			// 2.1. attack is cooling down: keep distance or wait
			{
				Selector selectorCoolDown = new Selector();

				Sequence sequenceTooNear = new Sequence();
				sequenceTooNear.AddChild(new TargetEnemyTooNearCondition())
							   .AddChild(new KeepNearDistanceFromTargetAction());

				// Backing off from a too-near target comes first, then waiting under a
				// LimitRateDecorator given 0.1. DoNothingAction is last, as the final alternative
				// within the cooldown handling.
				selectorCoolDown.AddChild(sequenceTooNear)
								.AddChild(new LimitRateDecorator(0.1f).SetChild(new WaitAttackCoolDownAction()))
								.AddChild(new DoNothingAction());

				Sequence sequenceCoolDown = new Sequence();
				sequenceCoolDown.AddChild(new IsAttackCoolingDownCondition())
								.AddChild(selectorCoolDown);

				// The cooldown check gates this whole branch: when the attack is not cooling down,
				// this sequence fails and the selector moves on to SwipeWeaponAction.
				selectorAtkOrSwipe.AddChild(sequenceCoolDown);
			}
			
			// 2.2. swipe it
			selectorAtkOrSwipe.AddChild(new SwipeWeaponAction());
			
			selector.AddChild(selectorAtkOrSwipe); 	
		}

		return selector;
	}
	
	/// <summary>
	/// A tank holds position only when the target is danceable, the attack is cooling down and it
	/// has more than one ally. Every other case falls back to AssaultTargetSelector, which is built
	/// twice here as separate instances.
	/// </summary>
	public static Behavior TankerCombatSelector()
	{
		Selector selector = new Selector();
		
		// 1. if the target enemy is danceable, hold a tank position while the attack cools down
		{
			Sequence sequenceReach = new Sequence();
			sequenceReach.AddChild(new IsReachCurrentTargetPointCondition())
						 .AddChild(new StandByAction());

			Selector selectorMove = new Selector();
			selectorMove.AddChild(sequenceReach)
						.AddChild(new MoveToTargetPointAction());

			Sequence sequenceTankPoint = new Sequence();
			// The tank point is fetched first; the unit then stands by if it has reached that
			// point or moves toward it, and finally faces the target enemy.
			sequenceTankPoint.AddChild(new GetTankTargetPointAction())
							 .AddChild(selectorMove)
							 .AddChild(new FaceTargetEnemyAction());

			Sequence sequenceCoolDown = new Sequence();
			sequenceCoolDown.AddChild(new IsAttackCoolingDownCondition())
							.AddChild(new HasMoreThanNAlliesCondition(1))
							.AddChild(sequenceTankPoint);

			Selector selectorDance = new Selector();
			selectorDance.AddChild(sequenceCoolDown)
						 .AddChild(AssaultTargetSelector());

			Sequence sequence = new Sequence();
			sequence.AddChild(new TargetEnemyDanceableCondition())
					.AddChild(selectorDance);
					
			selector.AddChild(sequence);
		}

		// 2. go to assault the target enemy
		selector.AddChild(AssaultTargetSelector());

		return selector;
	}
	
	/// <summary>
	/// A ranged unit kites only under 70% health and against a kiteable target. If it is not
	/// already at kite range it tries to keep maximum attack range, otherwise it assaults; in all
	/// other cases it assaults directly.
	/// </summary>
	public static Behavior RangerCombatSelector()
	{
		Selector selector = new Selector();
		
		// 1. health under 70% and the target enemy is kiteable: keep the attack range or assault
		{
			Sequence sequenceKite = new Sequence();
			sequenceKite.AddChild(new InvertDecorator(
						new IsKeepKiteAttackRangeFromTargetEnemyCondition()))
					.AddChild( new TryKeepMaxAttackRangeFromTargetEnemyAction());       // go away from target 

			Selector selectorKite = new Selector();
			selectorKite.AddChild(sequenceKite)
						.AddChild(AssaultTargetSelector());

			Sequence sequence = new Sequence();
			sequence.AddChild(new HealthUnderRateCondition(0.7f))
					.AddChild(new TargetEnemyKiteableCondition())
					.AddChild(selectorKite);
					
			selector.AddChild(sequence);
		}
		
		// 2. go to assault the target enemy
		selector.AddChild(AssaultTargetSelector());
        return selector;
	}

	/// <summary>
	/// Wraps a new StandByAction as a standalone behavior; the tank tree uses the same action once
	/// its tank point is reached.
	/// </summary>
	public static Behavior StandByAction()
	{
		return new StandByAction();
	}

}
