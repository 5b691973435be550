/// <summary>
/// Non-stackable debuff that lowers the affected unit's attack modifier for a set time. OnStart
/// subtracts m_atkLowerRate, Run returns true once elapsed time reaches the duration, and OnEnd
/// adds the same amount back. Start and end must each run once for the factor to return to its
/// prior value.
/// </summary>
public class Effect_LowerAtk : Effect {

	private float m_atkLowerRate;

	public Effect_LowerAtk(Unit castUnit, Unit effectedUnit, float duration, float atkLowerRate) {
		m_ID = "defence";
		m_type = Effect.Type.Debuff;
		m_stackable = false;
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		m_durationTime = duration;
		m_atkLowerRate = atkLowerRate;
		m_isCC = false;
		m_timePassed = 0.0f;
	}

	public override bool Run(float deltaTime) {
		m_timePassed += deltaTime;
		if (m_timePassed >= m_durationTime) {
			return true;
		}
		return false;
	}

	public override void OnStart() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.MountParticle(effectSpec.lowerAtkParticle, true);
		// The code adjusts the current factor rather than setting it, so other active modifiers
		// are kept. A factor of 1.0 with rate 0.3 becomes 0.7.
		m_effectedUnit.SetAtkModFactor(m_effectedUnit.AtkModFactor() - m_atkLowerRate);
		Ekho.PlaySound(effectSpec.lowerAtkSound);
	}

	public override void OnEnd() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle(effectSpec.lowerAtkParticle);
		m_effectedUnit.SetAtkModFactor(m_effectedUnit.AtkModFactor() + m_atkLowerRate);
	}

	public override void SwitchCasterUnit(Unit casterUnit) {
		m_castUnit = casterUnit;
	}

	public override void OnRefresh() {

	}
}
