/// <summary>
/// Damage-over-time debuff. Run feeds each frame's time into a tick accumulator and deals
/// m_damagePerTick to the affected unit, credited to the caster, whenever a full cycle has passed.
/// Separately it tracks total time and returns true once the duration is reached. OnStart and OnEnd
/// mount and remove the poison particle.
/// </summary>
public class Effect_Poison : Effect {

	private float m_tickAccuTime;
	private float m_damagePerTick = 1.0f;
	private float m_tickCycleTime = 1.5f;

	public Effect_Poison(Unit castUnit, Unit effectedUnit, float duration, float damagePerTick, float tickCycleTime) {
		m_ID = "poison";
		m_type = Effect.Type.Debuff;
		m_stackable = false;
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		m_durationTime = duration;
		m_isCC = false;
		m_timePassed = 0.0f;
		m_damagePerTick = damagePerTick;
		m_tickCycleTime = tickCycleTime;
	}

	public override bool Run(float deltaTime) {
		m_tickAccuTime += deltaTime;
		if (m_tickAccuTime >= m_tickCycleTime) {
			// Subtracting the cycle instead of zeroing keeps the leftover time. With a 1.5s cycle,
			// reaching 1.6s fires one tick and keeps 0.1s. At most one tick fires per call, even
			// if deltaTime covers several cycles.
			m_tickAccuTime -= m_tickCycleTime;
			OnTick();
		}
		m_timePassed += deltaTime;
		if (m_timePassed >= m_durationTime) {
			return true;
		}
		return false;
	}

	public override void OnStart() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.MountParticle(effectSpec.poisonParticle, false);
		Ekho.PlaySound(effectSpec.poisonSound);
	}

	public override void OnEnd() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle(effectSpec.poisonParticle);
	}

	private void OnTick() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		// The damage is truncated to int, so 2.9 per tick deals 2. The caster's aggro rate and the
		// caster itself go along with the damage.
		m_effectedUnit.TakeSkillDamage((int)m_damagePerTick, ColorDef.ForestGreen, true, string.Empty, effectSpec.poisonSound, m_castUnit.UnitAggroRate(), m_castUnit);
	}

	public override void SwitchCasterUnit(Unit casterUnit) {
		m_castUnit = casterUnit;
	}
	
	public override void OnRefresh() {

	}
}
