/// <summary>
/// Timed debuff that stuns the affected unit. OnStart calls SetStun and mounts the stun particle,
/// Run returns true once elapsed time reaches the duration, and OnEnd calls EndStun and removes the
/// particle. It is flagged non-CC, while Effect_Web uses the same SetStun/EndStun pair with m_isCC
/// true.
/// </summary>
public class Effect_Stun : Effect {

	public Effect_Stun(Unit castUnit, Unit effectedUnit, float duration) {
		m_ID = "stun";
		m_type = Effect.Type.Debuff;
		m_stackable = false;
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		m_durationTime = duration;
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
		m_effectedUnit.SetStun();
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.MountParticle(effectSpec.stunnedParticle, true);
	}

	public override void OnEnd() {
		m_effectedUnit.EndStun();

		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle(effectSpec.stunnedParticle);
	}

	public override void SwitchCasterUnit(Unit casterUnit) {
		m_castUnit = casterUnit;
	}

	public override void OnRefresh() {

	}
}
