/*
 * Maps each listed SkillDefine.SkillUse value to a builder that wraps a CastSkillAction for the
 * given skill in a small behavior tree, and builds a similar tree for combat items.
 * GetAutoCastingSkillBehavior looks the use up in a dictionary filled once by the static
 * constructor and invokes the matching private builder. Most builders put an optional condition
 * and the cast inside a Sequence under a Selector. They then wrap the result in a
 * LimitRandomRangeRateDecorator whose bounds are either fixed or start at the skill's cooldown.
 * Every call returns newly built nodes, so two callers never receive the same tree.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AutoCastingBehaviorBuilder
{
    private delegate Behavior AutoCastingDelegate(Skill skill);
	/// <summary>
	/// Keyed by skill use; only the twelve uses listed in the static constructor have entries, and
	/// each entry builds a fresh tree on every call.
	/// </summary>
	private static Dictionary<SkillDefine.SkillUse, AutoCastingDelegate> m_autoCastingDelegateDic;
	
	static AutoCastingBehaviorBuilder()
	{
		m_autoCastingDelegateDic = new Dictionary<SkillDefine.SkillUse, AutoCastingDelegate>(){
			{SkillDefine.SkillUse.None, None},
			{SkillDefine.SkillUse.SelfDef, SelfDef},
			{SkillDefine.SkillUse.Taunt, Taunt},
			{SkillDefine.SkillUse.Damage, Damage},
			{SkillDefine.SkillUse.DamageAOE, DamageAOE},
			{SkillDefine.SkillUse.CC, CC},
			{SkillDefine.SkillUse.Escape, Escape},
			{SkillDefine.SkillUse.Heal, Heal},
			{SkillDefine.SkillUse.AntiCasting, AntiCasting},
			{SkillDefine.SkillUse.Berserk, Berserk},
			{SkillDefine.SkillUse.BossDelay, BossDelay},
			{SkillDefine.SkillUse.Regenerate, Regenerate},
		};
	}
	
	/// <summary>
	/// Returns null for a use with no entry, so callers must handle a missing tree; None still gets
	/// a tree, but a warning is logged first.
	/// </summary>
	public static Behavior GetAutoCastingSkillBehavior(SkillDefine.SkillUse skillUse, Skill skill)
	{
		if(m_autoCastingDelegateDic.ContainsKey(skillUse))
		{
			if(skillUse == SkillDefine.SkillUse.None)
				Debug.LogWarning("Oops! SkillUse is none");
			
			return m_autoCastingDelegateDic[skillUse].Invoke(skill);
		}
		return null;
	}
	
	/// <summary>
	/// Both branches cast the same item, and the health branch is tried first, so when health and
	/// mana are both under 40% the item is cast from the health branch.
	/// </summary>
	public static Behavior GetAutoCastingCombatItemBehavior(CombatItem combatItem)
	{
		Selector selector = new Selector();
		
		{
			 // health under 40%
			Sequence sequence = new Sequence();
			sequence.AddChild(new HealthUnderRateCondition(0.4f))
					.AddChild(new CastCombatItemAction(combatItem));
			selector.AddChild(sequence);
		}
		
		{
			 // mana under 40%
			Sequence sequence = new Sequence();
			sequence.AddChild(new ManaUnderRateCondition(0.4f))
					.AddChild(new CastCombatItemAction(combatItem));
			selector.AddChild(sequence);
		}

		// The bounds of 5 and 5.7 are fixed rather than tied to any cooldown, with FAILURE passed
		// as the decorator's status.
		return new LimitRandomRangeRateDecorator(selector, 5f, 5.7f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
    

    /// <summary>
    /// Entry for SkillUse.None: a lone FailureAction, giving a tree that contains no cast action.
    /// </summary>
    private static Behavior None(Skill skill)
    {
        return new FailureAction();
    }
	
	// [AI_Enemy_Skill_SelfDef]
	private static Behavior SelfDef(Skill skill)
	{
        Selector selector = new Selector();
		
		{
            Sequence sequence = new Sequence();
            sequence.AddChild(new HealthUnderRateCondition(0.5f));
            sequence.AddChild(new CastSkillAction(skill));
			selector.AddChild(sequence);
        }
		
		// The bounds are fixed at 0.9 and 1.9, unlike the cooldown-based bounds used by most of
		// the other skill builders.
		return new LimitRandomRangeRateDecorator(selector, 0.9f, 1.9f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
	
	// [AI_Enemy_Skill_Taunt]
	private static Behavior Taunt(Skill skill)
	{
		Selector selector = new Selector();
		
		{
            Sequence sequence = new Sequence();
			sequence.AddChild(new HasEnemyNotAttackingMeCondition())
					.AddChild(new CastSkillAction(skill));
			selector.AddChild(sequence);
        }

        // The bounds run from the cooldown to 1.5 above it; for example, a skill with a 4-second
        // cooldown gives 4 and 5.5.
        return new LimitRandomRangeRateDecorator(selector, skill.CoolDownTime(), skill.CoolDownTime() + 1.5f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
	
	// [AI_Enemy_Skill_Damage]
	private static Behavior Damage(Skill skill)
	{
		Selector selector = new Selector();
		selector.AddChild(new CastSkillAction(skill));
		
		// There is no condition: the cast is the selector's only child, so the decorator, with
		// bounds of cooldown and cooldown plus 5, is the only gate.
		return new LimitRandomRangeRateDecorator(selector, skill.CoolDownTime(), skill.CoolDownTime() + 5f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
	
	// [AI_Enemy_Skill_DamageAOE]
	private static Behavior DamageAOE(Skill skill)
	{
		Selector selector = new Selector();
		
		{
			Sequence sequence = new Sequence();
			// only cast when there are no crowd-controlled targets
			sequence.AddChild(new InvertDecorator(new HasCCedEnemyCondition()))
					.AddChild(new CastSkillAction(skill));
			
			selector.AddChild(sequence);
		}
		
		return new LimitRandomRangeRateDecorator(selector, skill.CoolDownTime(), skill.CoolDownTime() + 5f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
	
	// [AI_Enemy_Skill_CC]
	private static Behavior CC(Skill skill)
	{
		Selector selector = new Selector();
		
		{
			Sequence sequence = new Sequence();
			sequence.AddChild(new HasMoreThanNEnemiesCondition(2))
					.AddChild(new CastSkillAction(skill));
					
			selector.AddChild(sequence);
		}
		
		return new LimitRandomRangeRateDecorator(selector, skill.CoolDownTime(), skill.CoolDownTime() + 3f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
	
	// [AI_Enemy_Skill_Escape]
	private static Behavior Escape(Skill skill)
	{
		Selector selector = new Selector();
		
		{
			Sequence sequence = new Sequence();
			// The cast follows HasEnemyAttackingMeCondition, the counterpart of the
			// HasEnemyNotAttackingMeCondition check used by Taunt.
			sequence.AddChild(new HasEnemyAttackingMeCondition())
					.AddChild(new CastSkillAction(skill));
					
			selector.AddChild(sequence);
		}
		
		return new LimitRandomRangeRateDecorator(selector, skill.CoolDownTime(), skill.CoolDownTime() + 3f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
    
	// [AI_Enemy_Skill_Heal_2]
    private static Behavior Heal(Skill skill)
	{
        Selector selector = new Selector();
		
		{
			Sequence sequence = new Sequence();
			// Uses an ally threshold of 0.75 with fixed bounds of 0.5 and 1.5; Regenerate below
			// has the same shape, with 0.9 and bounds of 2 and 3.
			sequence.AddChild(new HasAllyHealthUnderRateCondition(0.75f))
					.AddChild(new CastSkillAction(skill));
					
			selector.AddChild(sequence);
		}

		return new LimitRandomRangeRateDecorator(selector, 0.5f, 1.5f, BehaviorEnum.BehaviorStatus.FAILURE);
    }
	
	// [AI_Enemy_Skill_AntiCasting]
	private static Behavior AntiCasting(Skill skill)
	{
		Selector selector = new Selector();
		selector.AddChild(new CastSkillAction(skill));
		
		return new LimitRandomRangeRateDecorator(selector, skill.CoolDownTime(), skill.CoolDownTime() + 2.5f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
	
	

	
	// [AI_Enemy_Skill_Berserk]
	private static Behavior Berserk(Skill skill)
	{
		Selector selector = new Selector();

		{
			Sequence sequence = new Sequence();
			// The cast is wrapped in a CounterDecorator given a count of 1 and FAILURE as its
			// status. This is what sets this tree apart from SelfDef, whose half-health branch has
			// the same condition but a bare cast.
			sequence.AddChild	(new HealthUnderRateCondition(0.5f))
					.AddChild(	new CounterDecorator(	new CastSkillAction(skill), 
														1 /* 1 times */, 
														BehaviorEnum.BehaviorStatus.FAILURE));

			selector.AddChild(sequence);
		}
		
		return new LimitRandomRangeRateDecorator(selector, skill.CoolDownTime(), skill.CoolDownTime() + 1f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
	
	// [AI_Enemy_Skill_BossDelay]
	private static Behavior BossDelay(Skill skill)
	{
		// Unlike the other builders, the rate-limited cast sits behind a DelayCondition in an
		// outer Sequence, so the decorator is reached only once the delay built from the skill's
		// holding time succeeds.
		Selector selector = new Selector();
		selector.AddChild(new CastSkillAction(skill));
		
		Sequence sequence = new Sequence();
		sequence.AddChild(new DelayCondition(skill.HoldingTime()));
		sequence.AddChild(new LimitRandomRangeRateDecorator(selector, skill.CoolDownTime(), skill.CoolDownTime() + 5f, BehaviorEnum.BehaviorStatus.FAILURE));

		return sequence;
	}
	
	// [AI_Enemy_Skill_Regenerate]
	private static Behavior Regenerate(Skill skill)
	{
		Selector selector = new Selector();
		
		{
			Sequence sequence = new Sequence();
			sequence.AddChild(new HasAllyHealthUnderRateCondition(0.9f))
					.AddChild(new CastSkillAction(skill));
					
			selector.AddChild(sequence);
		}

		return new LimitRandomRangeRateDecorator(selector, 2f, 3f, BehaviorEnum.BehaviorStatus.FAILURE);
	}
}
