/// <summary>
/// Debuff that, once per tick cycle, deals damage based on the unit's current health and starts
/// slow motion, until the duration runs out. Run uses the same accumulator as poison: leftover time
/// carries over, at most one tick fires per call, and it returns true when total time reaches the
/// duration.
/// </summary>
public class Effect_SuddenDeath : Effect {

	private float m_tickAccuTime;
	private float m_tickCycleTime = 1.5f;

	public Effect_SuddenDeath(Unit castUnit, Unit effectedUnit, float duration, float tickCycleTime) {
		m_ID = "suddenDeath";
		m_type = Effect.Type.Debuff;
		m_stackable = false;
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		m_durationTime = duration;
		m_isCC = false;
		m_timePassed = 0.0f;
		m_tickCycleTime = tickCycleTime;
	}

	public override bool Run(float deltaTime) {
		m_tickAccuTime += deltaTime;
		if (m_tickAccuTime >= m_tickCycleTime) {
			// Leftover time is kept. With a 1.5s cycle and frames summing to 1.7s, the next tick
			// needs only 1.3s more.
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
		m_effectedUnit.MountParticle(effectSpec.suddenDeathParticle, true);
		Ekho.PlaySound(effectSpec.suddenDeathSound);
	}

	public override void OnEnd() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle(effectSpec.suddenDeathParticle);
	}

	private void OnTick() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		// Passes 1.0f as the percentage argument with white text. The hit particle and sound come
		// from the effect settings, and the caster is credited for aggro.
		m_effectedUnit.TakePercentageOfCurrentHealthDamage(1.0f, UnityEngine.Color.white, true, effectSpec.suddenDeathHittedParticle, effectSpec.suddenDeathHittedSound, m_castUnit.UnitAggroRate(), m_castUnit);

		TheStar.ExecuteSlowMotion();// 執行慢動作
	}

	public override void SwitchCasterUnit(Unit casterUnit) {
		m_castUnit = casterUnit;
	}
	
	public override void OnRefresh() {

	}
}
