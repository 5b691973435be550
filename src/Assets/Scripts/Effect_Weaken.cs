/// <summary>
/// Lowers the affected unit's attack modifier by m_atkReduceRate for the duration and adds it back
/// in OnEnd. OnRefresh itself only replays the sound and leaves the reduction alone. Run returns
/// true once elapsed time reaches the duration.
/// </summary>
public class Effect_Weaken : Effect {

	private float m_atkReduceRate;

	public Effect_Weaken(Unit castUnit, Unit effectedUnit, float duration, float atkReduceRate) {
		m_ID = "weaken";
		m_type = Effect.Type.Debuff;
		m_stackable = false;
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		m_durationTime = duration;
		m_isCC = false;
		m_timePassed = 0.0f;
		m_atkReduceRate = atkReduceRate;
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
		m_effectedUnit.MountParticle(effectSpec.weakenParticle, false);
		Ekho.PlaySound(effectSpec.weakenSound);
		// The change is relative: a factor of 0.8 with rate 0.25 becomes 0.55. OnEnd adds 0.25
		// back to whatever the factor is at that moment, so changes made by others in the meantime
		// are preserved.
		m_effectedUnit.SetAtkModFactor(m_effectedUnit.AtkModFactor() - m_atkReduceRate);
	}

	public override void OnEnd() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle(effectSpec.weakenParticle);
		m_effectedUnit.SetAtkModFactor(m_effectedUnit.AtkModFactor() + m_atkReduceRate);
	}

	public override void SwitchCasterUnit(Unit casterUnit) {
		m_castUnit = casterUnit;
	}
	
	public override void OnRefresh() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		Ekho.PlaySound(effectSpec.weakenSound);
	}
}
