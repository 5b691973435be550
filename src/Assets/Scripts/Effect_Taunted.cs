/// <summary>
/// Timed debuff that ties the affected unit's taunt to the caster. OnStart calls SetTaunted with
/// the caster, and OnEnd calls EndTaunted and removes the particle. Run returns true once elapsed
/// time reaches the duration.
/// </summary>
public class Effect_Taunted : Effect {

	public Effect_Taunted(Unit castUnit, Unit effectedUnit, float duration) {
		m_ID = "taunt";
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
		m_effectedUnit.SetTaunted(m_castUnit);

		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.MountParticle(effectSpec.tauntedParticle, true);
		Ekho.PlaySound(effectSpec.tauntedSound);
	}

	public override void OnEnd() {
		m_effectedUnit.EndTaunted();

		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle(effectSpec.tauntedParticle);
	}

	public override void SwitchCasterUnit(Unit casterUnit) {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();

		// Unlike the other effects, switching the caster here also reapplies SetTaunted. This
		// points the taunt at the new caster without restarting the effect, and it replays the
		// taunt sound.
		m_castUnit = casterUnit;
		m_effectedUnit.SetTaunted(m_castUnit);
		Ekho.PlaySound(effectSpec.tauntedSound);
	}
	
	public override void OnRefresh() {
		
	}
}
