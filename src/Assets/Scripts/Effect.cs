/*
 * Defines timed status effects applied to a Unit. Each effect records a caster, a target and a
 * duration. OnStart applies its change to the target (stat factors, flags, particles, sounds or
 * AI), Run adds elapsed time and returns true once it reaches the duration, and OnEnd undoes what
 * OnStart applied. RefreshTime restarts the timer with a new duration and calls OnRefresh, which
 * some effects use to replay their sound. Stat changes are offsets added in OnStart and subtracted
 * in OnEnd, so each pair must run exactly once for the target's factors to return to their earlier
 * values.
 */
using UnityEngine;

/// <summary>
/// Holds the shared fields and accessors. Every subclass here sets the ID, type, caster, target,
/// duration and flags in its constructor, and each of them sets m_stackable to false.
/// </summary>
public abstract class Effect
{
	public enum Type {
		Buff,
		Debuff,
		ResidentBuff
	}

	/// <summary>
	/// Placeholder ID kept only until a subclass constructor replaces it.
	/// </summary>
	protected string	m_ID = "none";

	protected Type		m_type;

	protected bool		m_stackable = true;

	protected Unit		m_effectedUnit;

	// inner ref
	protected Unit		m_castUnit;

	/// <summary>
	/// Seconds added by Run. RefreshTime resets it to zero but leaves the tick accumulators of the
	/// periodic subclasses untouched.
	/// </summary>
	protected float		m_timePassed;		// sec
	
	protected float		m_durationTime;		// sec

	/// <summary>
	/// True only for Effect_Fear among the classes here; Effect_Frozen slows movement but leaves
	/// this false.
	/// </summary>
	protected bool		m_isCC;

	/// <summary>
	/// Replaces the duration as well as restarting the timer, so a refresh with a shorter value
	/// shortens the effect. OnStart is not called again, so the offsets applied earlier stay as
	/// they are.
	/// </summary>
	public void RefreshTime (float newDuration) {
		m_durationTime = newDuration;
		m_timePassed = 0f;
		OnRefresh ();
	}

	public string		ID () {
		return m_ID;
	}

	public bool			StackAble () {
		return m_stackable;
	}

	public Unit			CasterUnit () {
		return m_castUnit;
	}

	public bool			IsCCEffect () {
		return m_isCC;
	}

	public float		DurationTime () {
		return m_durationTime;
	}

	/// <summary>
	/// Only the Debuff type counts; Buff and ResidentBuff both return false.
	/// </summary>
	public bool			IsDebuff () {
		if (m_type == Type.Debuff) {
			return true;
		} else {
			return false;
		}
	}

	public Type EffectType () {
		return m_type;
	}

	/// <summary>
	/// In every class here the check is elapsed &gt;= duration, so a zero or negative duration
	/// expires on the first call.
	/// </summary>
	public abstract bool		Run (float deltaTime);
	
	public abstract void		OnStart();

	public abstract void		OnEnd();

	/// <summary>
	/// In each class here this only replaces the caster reference, except Effect_Fear, which also
	/// replays its sound.
	/// </summary>
	public abstract void		SwitchCasterUnit (Unit casterUnit);

	public abstract void		OnRefresh ();

} // End of CLAss Effect


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Berserk : Effect
{
	/// <summary>
	/// All three rates are offsets added to or taken from the target's current factors, not
	/// multipliers of them.
	/// </summary>
	float	m_movSpdUpRate;
	float	m_aSpdReduceRate;
	float	m_atkUpRate;

	public Effect_Berserk (Unit castUnit, Unit effectedUnit, float duration, float movSpdUpRate, float aSpdReduceRate, float atkUpRate)
	{
		m_ID = "berserk";
		// The only effect here typed ResidentBuff; Effect_FireSoul applies the same movement and
		// attack-speed change as a plain Buff.
		m_type = Type.ResidentBuff;
		m_stackable = false;

		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;

		m_durationTime = duration;

		m_movSpdUpRate = movSpdUpRate;
		m_aSpdReduceRate = aSpdReduceRate;
		m_atkUpRate = atkUpRate;

		m_isCC = false;
		m_timePassed = 0f;
	}

	public override bool Run (float deltaTime)
	{
		m_timePassed += deltaTime;

		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Raises the movement and attack factors by their rates and lowers the attack speed factor by
	/// m_aSpdReduceRate. Both clip rates go to 120.
	/// </summary>
	public override void OnStart ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		m_effectedUnit.MountParticle (effectSpecific.berserkParticle, true);
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () + m_movSpdUpRate);
		m_effectedUnit.SetMovClipFPS (120);
		m_effectedUnit.SetASpdModFactor (m_effectedUnit.ASpdModFactor () - m_aSpdReduceRate);
		m_effectedUnit.SetAtkClipFPS (120);
		m_effectedUnit.SetAtkModFactor (m_effectedUnit.AtkModFactor () + m_atkUpRate);
		Ekho.PlaySound (effectSpecific.berserkSound);
	}

	/// <summary>
	/// Reverses each offset from OnStart. The clip rates are set to the fixed value 60 rather than
	/// restored from a saved value.
	/// </summary>
	public override void OnEnd ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle (effectSpecific.berserkParticle);
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () - m_movSpdUpRate);
		m_effectedUnit.SetMovClipFPS (60);
		m_effectedUnit.SetASpdModFactor (m_effectedUnit.ASpdModFactor () + m_aSpdReduceRate);
		m_effectedUnit.SetAtkClipFPS (60);
		m_effectedUnit.SetAtkModFactor (m_effectedUnit.AtkModFactor () - m_atkUpRate);
	}

	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	public override void OnRefresh () {}

} // End of Class Effect_Berserk


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Defence : Effect
{
	float m_defUpRate;

	public Effect_Defence (Unit castUnit, Unit effectedUnit, float duration, float defUpRate)
	{
		m_ID = "defence";
		m_type = Type.Buff;
		m_stackable = false;
		
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		
		m_durationTime = duration;
		
		m_defUpRate = defUpRate;
		
		m_isCC = false;
		m_timePassed = 0f;
	}

	public override bool Run (float deltaTime)
	{
		m_timePassed += deltaTime;
		
		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Adds m_defUpRate to the defence factor for the effect's lifetime.
	/// </summary>
	public override void OnStart ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.MountParticle (effectSpecific.defenceParticle, false);
		m_effectedUnit.SetDefModFactor (m_effectedUnit.DefModFactor () + m_defUpRate);
	}

	/// <summary>
	/// Subtracts the same rate, so a factor of 1 with a rate of 0.5 becomes 1.5 and returns to 1.
	/// </summary>
	public override void OnEnd ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.UnMountParticle (effectSpecific.defenceParticle);
		m_effectedUnit.SetDefModFactor (m_effectedUnit.DefModFactor () - m_defUpRate);
	}

	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	public override void OnRefresh () {}

} // End of class Effect_Defence


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Feedback : Effect
{

	public Effect_Feedback (Unit castUnit, Unit effectedUnit, float duration)
	{
		m_ID = "feedback";
		m_type = Type.Buff;
		m_stackable = false;
		
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		
		m_durationTime = duration;
		
		m_isCC = false;
		m_timePassed = 0f;
	}

	public override bool Run (float deltaTime)
	{
		m_timePassed += deltaTime;
		
		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Turns on the target's feedback flag and adds a fixed 100 to its defence factor; no
	/// constructor argument changes that amount.
	/// </summary>
	public override void OnStart ()
	{
		m_effectedUnit.SetFeedback (true);
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		Ekho.PlaySound (effectSpecific.feedbackSound);
		m_effectedUnit.MountParticle (effectSpecific.feedbackParticle, false);
		m_effectedUnit.SetDefModFactor (m_effectedUnit.DefModFactor () + 100);
	}

	public override void OnEnd ()
	{
		m_effectedUnit.SetFeedback (false);
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.UnMountParticle (effectSpecific.feedbackParticle);
		m_effectedUnit.SetDefModFactor (m_effectedUnit.DefModFactor () - 100);
	}

	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	/// <summary>
	/// Replays the sound only; the flag and the defence bonus are already in place and are not
	/// applied again.
	/// </summary>
	public override void OnRefresh ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		Ekho.PlaySound (effectSpecific.feedbackSound);
	}

} // End of class Effect_Feedback


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_FireSoul : Effect
{

	float	m_movSpdUpRate;
	float	m_aSpdReduceRate;

	/// <summary>
	/// Same movement and attack-speed changes as Effect_Berserk, without the attack factor change
	/// and with the Buff type.
	/// </summary>
	public Effect_FireSoul (Unit castUnit, Unit effectedUnit, float duration, float movSpdUpRate, float aSpdReduceRate)
	{
		m_ID = "fireSoul";
		m_type = Type.Buff;
		m_stackable = false;

		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;

		m_durationTime = duration;

		m_movSpdUpRate = movSpdUpRate;
		m_aSpdReduceRate = aSpdReduceRate;

		m_isCC = false;
		m_timePassed = 0f;
	}

	public override bool Run (float deltaTime)
	{
		m_timePassed += deltaTime;

		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}

	public override void OnStart ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.MountParticle (effectSpecific.fireSoulParticle, false);
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () + m_movSpdUpRate);
		m_effectedUnit.SetMovClipFPS (120);
		m_effectedUnit.SetASpdModFactor (m_effectedUnit.ASpdModFactor () - m_aSpdReduceRate);
		m_effectedUnit.SetAtkClipFPS (120);
	}

	public override void OnEnd ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.UnMountParticle (effectSpecific.fireSoulParticle);
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () - m_movSpdUpRate);
		m_effectedUnit.SetMovClipFPS (60);
		m_effectedUnit.SetASpdModFactor (m_effectedUnit.ASpdModFactor () + m_aSpdReduceRate);
		m_effectedUnit.SetAtkClipFPS (60);
	}

	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	public override void OnRefresh () {}

} // End of class Effect_FireSoul


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Invulnerable : Effect
{

	/// <summary>
	/// Takes no separate target: the caster is also the affected unit, so a later SwitchCasterUnit
	/// changes m_castUnit while the flag stays on the original unit.
	/// </summary>
	public Effect_Invulnerable (Unit castUnit, float duration)
	{
		m_ID = "invulnerable";
		m_type = Type.Buff;
		m_stackable = false;
		
		m_castUnit = castUnit;
		m_effectedUnit = castUnit;

		m_durationTime = duration;
		
		m_isCC = false;
		m_timePassed = 0f;
	}

	public override bool Run (float deltaTime)
	{
		m_timePassed += deltaTime;
		
		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// The invulnerable flag stays set from here until OnEnd clears it.
	/// </summary>
	public override void OnStart ()
	{
		m_effectedUnit.SetInvulnerable (true);
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		Ekho.PlaySound (effectSpecific.invulnerableSound);
		m_effectedUnit.MountParticle (effectSpecific.invulnerableParticle, false);
	}

	public override void OnEnd ()
	{
		m_effectedUnit.SetInvulnerable (false);
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.UnMountParticle (effectSpecific.invulnerableParticle);
	}

	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	public override void OnRefresh ()	{}

} // End of class Effect_Invulnerable


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Might : Effect
{
	float m_atkUpRate;

	public Effect_Might (Unit castUnit, Unit effectedUnit, float duration, float atkUpRate)
	{
		m_ID = "might";
		m_type = Type.Buff;
		m_stackable = false;

		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;

		m_durationTime = duration;

		m_atkUpRate = atkUpRate;
		
		m_isCC = false;
		m_timePassed = 0f;
	}

	public override bool Run (float deltaTime)
	{
		m_timePassed += deltaTime;

		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Adds m_atkUpRate to the attack factor; OnRefresh replays the sound without adding the rate
	/// again.
	/// </summary>
	public override void OnStart ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.MountParticle (effectSpecific.mightParticle, true );
		m_effectedUnit.SetAtkModFactor (m_effectedUnit.AtkModFactor () + m_atkUpRate);
		Ekho.PlaySound (effectSpecific.mightSound);
	}

	public override void OnEnd ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.UnMountParticle (effectSpecific.mightParticle);
		m_effectedUnit.SetAtkModFactor (m_effectedUnit.AtkModFactor () - m_atkUpRate);
	}

	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	public override void OnRefresh () {
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		Ekho.PlaySound (effectSpecific.mightSound);
	}
	
} // End of class Effect_Might


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Quicken : Effect
{
	float m_movSpdUpRate;

	public Effect_Quicken (Unit castUnit, Unit effectedUnit, float duration, float movSpdUpRate)
	{
		m_ID = "quicken";
		m_type = Type.Buff;
		m_stackable = false;
		
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		
		m_durationTime = duration;
		
		m_movSpdUpRate = movSpdUpRate;
		
		m_isCC = false;
		m_timePassed = 0f;
	}

	public override bool Run (float deltaTime)
	{
		m_timePassed += deltaTime;
		
		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Movement-only effect: raises the movement factor and the movement clip rate, and leaves the
	/// attack clip rate alone.
	/// </summary>
	public override void OnStart ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.MountParticle (effectSpecific.quickenParticle, false);
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () + m_movSpdUpRate);
		m_effectedUnit.SetMovClipFPS (120);
	}

	public override void OnEnd ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.UnMountParticle (effectSpecific.quickenParticle);
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () - m_movSpdUpRate);
		m_effectedUnit.SetMovClipFPS (60);
	}

	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	public override void OnRefresh () {}
	
} // End of class Effect_Quicken


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Regenerate : Effect
{
	/// <summary>
	/// Time carried toward the next tick; it survives RefreshTime.
	/// </summary>
	float m_tickAccuTime;

	/// <summary>
	/// Defaults only; the constructor always replaces both values.
	/// </summary>
	float m_healPerTick = 1f;		// hps
	float m_tickCycleTime = 1.5f;		// sec

	public Effect_Regenerate (Unit castUnit, Unit effectedUnit, float duration, float healPerTick, float tickCycleTime)
	{
		m_ID = "regenerate";
		m_type = Type.Buff;
		m_stackable = false;
		
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		
		m_durationTime = duration;
		
		m_isCC = false;
		m_timePassed = 0f;

		m_healPerTick = healPerTick;
		m_tickCycleTime = tickCycleTime;
	}

	/// <summary>
	/// Fires at most one tick per call, even when deltaTime spans several cycles. The tick check
	/// runs before the expiry check, so a tick that lands on the last call still fires. With
	/// duration 6, cycle 1.5 and steps of 0.5 s, ticks fire at 1.5, 3, 4.5 and 6, four in all.
	/// </summary>
	public override bool Run (float deltaTime) {
		m_tickAccuTime += deltaTime;
		if (m_tickAccuTime >= m_tickCycleTime) {
			m_tickAccuTime -= m_tickCycleTime;
			OnTick();
		}

		m_timePassed += deltaTime;
		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		} 
	}

	public override void OnStart ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.MountParticle (effectSpecific.regenerateParticle, false);
		Ekho.PlaySound (effectSpecific.regenerateSound);
	}

	public override void OnEnd ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle (effectSpecific.regenerateParticle);
	}

	/// <summary>
	/// The heal amount is truncated toward zero, so 2.9 per tick heals 2.
	/// </summary>
	void OnTick () {
		m_effectedUnit.TakeHeal ((int)m_healPerTick, false, string.Empty);
	}

	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	public override void OnRefresh () {
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		Ekho.PlaySound (effectSpecific.regenerateSound);
	}
	
} // End of class Effect_Regenerate


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Wisdom : Effect
{
	float m_tickAccuTime;
	
	float m_restorePerTick = 1f;	// rps
	float m_tickCycleTime = 1.5f;	// sec
	
	public Effect_Wisdom (Unit castUnit, Unit effectedUnit, float duration, float restorePerTick, float tickCycleTime)
	{
		m_ID = "wisdom";
		m_type = Type.Buff;
		m_stackable = false;
		
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		
		m_durationTime = duration;
		
		m_isCC = false;
		m_timePassed = 0f;
		
		m_restorePerTick = restorePerTick;
		m_tickCycleTime = tickCycleTime;
	}
	
	/// <summary>
	/// Same tick scheme as Effect_Regenerate, but each tick restores MP through TakeMP instead of
	/// healing.
	/// </summary>
	public override bool Run (float deltaTime)
	{
		m_tickAccuTime += deltaTime;
		if (m_tickAccuTime >= m_tickCycleTime) {
			m_tickAccuTime -= m_tickCycleTime;
			OnTick ();
		}
		
		m_timePassed += deltaTime;
		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}
	
	public override void OnStart ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.MountParticle (effectSpecific.wisdomParticle, true );
		Ekho.PlaySound (effectSpecific.wisdomSound);
	}
	
	public override void OnEnd ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle (effectSpecific.wisdomParticle);
	}
	
	/// <summary>
	/// Truncated like the regenerate tick, so fractional restore values are lost.
	/// </summary>
	void OnTick ()
	{
		m_effectedUnit.TakeMP ((int)m_restorePerTick, false, string.Empty);
	}
	
	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	public override void OnRefresh ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		Ekho.PlaySound (effectSpecific.wisdomSound);
	}

} // End of class Effect_Wisdom


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Cursed : Effect
{
	float m_defReduceRate;

	public Effect_Cursed (Unit castUnit, Unit effectedUnit, float duration, float defReduceRate)
	{
		m_ID = "cursed";
		m_type = Type.Debuff;
		m_stackable = false;

		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;

		m_durationTime = duration;

		m_isCC = false;
		m_timePassed = 0f;

		m_defReduceRate = defReduceRate;
	}

	public override bool Run (float deltaTime)
	{
		m_timePassed += deltaTime;
		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Lowers the defence factor by m_defReduceRate until OnEnd adds it back. Its Debuff type makes
	/// IsDebuff return true.
	/// </summary>
	public override void OnStart ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.MountParticle (effectSpecific.cursedParticle, false);
		Ekho.PlaySound (effectSpecific.cursedSound);
		m_effectedUnit.SetDefModFactor (m_effectedUnit.DefModFactor () - m_defReduceRate );
	}

	public override void OnEnd ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific ();
		m_effectedUnit.UnMountParticle (effectSpecific.cursedParticle);
		m_effectedUnit.SetDefModFactor (m_effectedUnit.DefModFactor () + m_defReduceRate );
	}

	public override void SwitchCasterUnit (Unit casterUnit)
	{
		m_castUnit = casterUnit;
	}

	public override void OnRefresh ()
	{
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		Ekho.PlaySound (effectSpecific.cursedSound);
	}
} // End of class Effect_Cursed


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Fear : Effect {

	/// <summary>
	/// The only effect here that sets m_isCC to true.
	/// </summary>
	public Effect_Fear (Unit castUnit, Unit effectedUnit, float duration) {
		m_ID = "fear";
		m_type = Type.Debuff;
		m_stackable = false;
		
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		
		m_durationTime = duration;
		
		m_isCC = true;
		m_timePassed = 0f;
	}

	public override bool Run (float deltaTime) {
		m_timePassed += deltaTime;
		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Target links are cleared and casting is interrupted before movement rises by a fixed 0.2 and
	/// the AI is replaced with the one from RunnerBehaviorSelector.
	/// </summary>
	public override void OnStart () {
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		m_effectedUnit.MountParticle (effectSpecific.fearParticle, true );
		m_effectedUnit.UnSetAllUnitsTargetFromThisOne();
		m_effectedUnit.UnSetTargetUnit ();
		m_effectedUnit.TakeInterruptCasting ();
		Ekho.PlaySound (effectSpecific.fearSound);

		// Alter effected movement spd
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () + 0.2f);
		m_effectedUnit.SetMovClipFPS (120);

		// Set Fear AI
		m_effectedUnit.SwitchAI (GeneralUnitBehaviorBuilder.RunnerBehaviorSelector ());
	}

	/// <summary>
	/// Switches to the default AI, not to whatever AI was active before OnStart, and then removes
	/// the fixed 0.2 movement bonus.
	/// </summary>
	public override void OnEnd () {
		m_effectedUnit.SwitchToDefaultAI ();

		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle (effectSpecific.fearParticle);

		// Reset effected movement spd
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () - 0.2f);
		m_effectedUnit.SetMovClipFPS (60);
	}

	/// <summary>
	/// The only class here where changing the caster also plays a sound.
	/// </summary>
	public override void SwitchCasterUnit (Unit casterUnit) {
		m_castUnit = casterUnit;
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		Ekho.PlaySound (effectSpecific.fearSound);
	}

	public override void OnRefresh () {}

} // End of class Effect_Fear


/****************************************************************************************************
 * 
 * 
 ****************************************************************************************************/
public class Effect_Frozen : Effect {
	
	/// <summary>
	/// Default only; the constructor always replaces it with effRate.
	/// </summary>
	float m_frozenEffRate = 0.3f;
	
	public Effect_Frozen (Unit castUnit, Unit effectedUnit, float duration, float effRate) {
		m_ID = "frozen";
		m_type = Type.Debuff;
		m_stackable = false;
		
		m_castUnit = castUnit;
		m_effectedUnit = effectedUnit;
		
		m_durationTime = duration;
		
		m_frozenEffRate = effRate;
		m_isCC = false;
		m_timePassed = 0f;
	}
	
	public override bool Run (float deltaTime) {
		m_timePassed += deltaTime;
		if (m_timePassed >= m_durationTime) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Subtracts the rate from the movement factor and drops the movement clip rate to 30. A factor
	/// of 1 with rate 0.3 becomes 0.7 until OnEnd adds 0.3 back and sets the clip rate to 60.
	/// </summary>
	public override void OnStart () {
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		m_effectedUnit.MountParticle (effectSpecific.forzenParticle, true);
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () - m_frozenEffRate);
		m_effectedUnit.SetMovClipFPS (30);
	}
	
	public override void OnEnd () {
		EffectSpecific effectSpecific = Hermes.GetEffectSpecific();
		m_effectedUnit.UnMountParticle (effectSpecific.forzenParticle);
		m_effectedUnit.SetMovSpdModFactor (m_effectedUnit.MovSpdModFactor () + m_frozenEffRate);
		m_effectedUnit.SetMovClipFPS (60);
	}
	
	public override void SwitchCasterUnit (Unit casterUnit) {
		m_castUnit = casterUnit;
	}
	
	public override void OnRefresh () {}
	
	
} // End of class Effect_Frozen


/****************************************************************************************************
 * End of file
 ****************************************************************************************************/
