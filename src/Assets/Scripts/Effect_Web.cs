/// <summary>
/// Crowd-control debuff, with m_isCC true, that applies the same SetStun and EndStun calls as a
/// stun but shows the web particle. Run returns true once elapsed time reaches the duration.
/// </summary>
public class Effect_Web : Effect {

	public Effect_Web(Unit castUnit, Unit effectedUnit, float duration) {
		m_ID = "web";
		m_type = Effect.Type.Debuff;
		m_stackable = false;
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		m_durationTime = duration;
		m_isCC = true;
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
		m_effectedUnit.SetStun();
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.MountParticle(effectSpec.webParticle, false);
	}

	public override void OnEnd() {
		m_effectedUnit.EndStun();
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle(effectSpec.webParticle);
	}

	public override void SwitchCasterUnit(Unit casterUnit) {
		m_castUnit = casterUnit;
	}

	public override void OnRefresh() {
		
	}
}
