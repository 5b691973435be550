/// <summary>
/// Crowd-control debuff that turns the affected unit into a randomly chosen object. OnStart
/// replaces its AI with a null AI, changes its look, plays the root animation, clears targeting
/// links both ways and interrupts casting. OnEnd restores the default AI and appearance. OnRefresh
/// replays the sound and particle, then calls RestoreFromSeal before TurnToSealObject again to pick
/// a fresh random object.
/// </summary>
public class Effect_Seal : Effect {

	// 封印時可以隨機變換的物件
	string[] m_sealObjectNames = new string[] { "drum", "flower", "nintendo", "sushi", "vender"};

	public Effect_Seal(Unit castUnit, Unit effectedUnit, float duration) {
		m_ID = "seal";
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
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		m_effectedUnit.MountParticle(effectSpec.sealParticle, false);
		Ekho.PlaySound(effectSpec.sealSound);
		m_effectedUnit.SwitchAI(GeneralUnitBehaviorBuilder.NullAI());
		// With int arguments, Random.Range excludes the upper bound, so the index runs from 0 to
		// Length-1.
		m_effectedUnit.TurnToSealObject(m_sealObjectNames[UnityEngine.Random.Range(0, m_sealObjectNames.Length)]);
		m_effectedUnit.PlayRootAnimation("sealJumpy");

		// 如果某角色被封印時極著他人，解掉其他人跟他的互相註冊
		m_effectedUnit.UnSetAllUnitsTargetFromThisOne();
		// After the other units drop this one, it also drops its own target and stops any cast in
		// progress.
		m_effectedUnit.UnSetTargetUnit();
		m_effectedUnit.TakeInterruptCasting();
	}

	public override void OnEnd() {
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		Ekho.PlaySound(effectSpec.sealSound);
		m_effectedUnit.SwitchToDefaultAI();
		m_effectedUnit.RestoreFromSeal();
		m_effectedUnit.StopRootAnimation("sealJumpy");
	}


	public override void SwitchCasterUnit(Unit casterUnit) {
		m_castUnit = casterUnit;
	}

	public override void OnRefresh() { 
		EffectSpecific effectSpec = Hermes.GetEffectSpecific();
		Ekho.PlaySound(effectSpec.sealSound);
		m_effectedUnit.MountParticle(effectSpec.sealParticle, false);
		m_effectedUnit.RestoreFromSeal();
		m_effectedUnit.TurnToSealObject(m_sealObjectNames[UnityEngine.Random.Range(0, m_sealObjectNames.Length)]);
	}
}
