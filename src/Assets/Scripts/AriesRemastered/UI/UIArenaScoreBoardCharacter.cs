/*
 * Drives one character slot on the arena results board. Show binds a SaveCharacter and shows its
 * sprite, shadow, exp bar and a "0" gain label, while Hide blanks them. TweenAddGainExp counts the
 * label up to the share. TweenConsumeGainExp then counts the label back down while a second tween
 * moves the exp bar from the saved experience to experience plus share. GainExp finally writes the
 * share into the save.
 */
using UnityEngine;

public class UIArenaScoreBoardCharacter : MonoBehaviour 
{
	//--------------------------
	// Public members
	//--------------------------
	
	public tk2dSprite	m_characterSprites;
	public tk2dSprite	m_shadow;
	public UIExpBar		m_uiExpBars;
	public GameObject 	m_gainExpObject;
	public UILabel		m_gainExpText;
	
	//--------------------------
	// Private members
	//--------------------------
	private int			m_gainExp;
	private bool		m_tweenAddingGainExp;
	private bool		m_tweenConsumingGainExp;
	
	private SaveCharacter	m_scRef;
	
	public void Show(SaveCharacter sc)
	{
		m_scRef = sc;
		
		// Character sprites.
		m_characterSprites.SetSprite(sc.m_unitID);
		
		// Shadow underneath the character.
		m_shadow.gameObject.SetActive(true);
		
		// Exp bar.
		m_uiExpBars.Show(sc.m_experience);
		
		// Gain exp
		m_gainExpObject.SetActive(true);
		m_gainExpText.text = "0";
	}
	
	public void Hide()
	{
		// Character sprites.
		m_characterSprites.SetSprite("Empty");
		
		// Shadow underneath the character.
		m_shadow.gameObject.SetActive(false);
		
		// Exp bar.
		m_uiExpBars.Hide();
		
		// Gain exp
		m_gainExpObject.SetActive(false);
	}
	
	public void TweenAddGainExp(int exp, float time)
	{
		// A call made while the add tween is running is ignored, so m_gainExp keeps the earlier
		// value.
		if (!m_tweenAddingGainExp)
		{
			m_tweenAddingGainExp = true;
			
			m_gainExp = exp;
			
			iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", (float)m_gainExp, 
				"time", time, "onupdate", "OnTweenAddGainExpUpdate", 
				"onupdatetarget", gameObject, "oncomplete", "OnTweenAddGainExpComplete", 
				"oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
		}
	}
	
	public void TweenConsumeGainExp(float time)
	{
		if (!m_tweenConsumingGainExp)
		{
			m_tweenConsumingGainExp = true;
			
			// Reuses the add-tween handlers, so the label counts down, and completion clears
			// m_tweenAddingGainExp rather than the consume flag.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", (float)m_gainExp, "to", 0.0f, 
				"time", time, "onupdate", "OnTweenAddGainExpUpdate", 
				"onupdatetarget", gameObject, "oncomplete", "OnTweenAddGainExpComplete", 
				"oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
			
			// The bar moves from the saved experience to experience plus m_gainExp. The save
			// itself stays unchanged until GainExp is called.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", m_scRef.m_experience, "to", m_scRef.m_experience + m_gainExp, 
				"time", time, "onupdate", "OnTweenConsumeGainExpUpdate", 
				"onupdatetarget", gameObject, "oncomplete", "OnTweenConsumeGainExpComplete", 
				"oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutCubic));
		}
	}
	
	//--------------------------
	// iTween messages
	//--------------------------
	private void OnTweenAddGainExpUpdate(float value)
	{
		// Show gained exp.
		if (m_gainExpText.text != ((int)value).ToString())
		{
			SoundSpecific ss = Hermes.GetSoundSpecific();
			Ekho.PlaySound(ss.m_numTickSE);
			
			m_gainExpText.text = ((int)value).ToString();
		}
	}
	
	private void OnTweenAddGainExpComplete()
	{
		m_tweenAddingGainExp = false;
	}
	
	private void OnTweenConsumeGainExpUpdate(float value)
	{
		SoundSpecific ss = Hermes.GetSoundSpecific();
		
		// A true result from Set is treated as a level-up, which plays the level-up sound and
		// spawns the particle at the shadow.
		bool levelUp = m_uiExpBars.Set((int)value);
		
		if (levelUp)
		{
			Ekho.PlaySound(ss.m_levelUpSE);
			
			// Show effect.
			ParticleKeeper.ShowParticle("LevelUp", m_shadow.transform.position);
		}
	}
	
	private void OnTweenConsumeGainExpComplete()
	{
		m_tweenConsumingGainExp = false;
	}
	
	//--------------------------
	// Public methods
	//--------------------------
	
	public void GainExp()
	{
		// Called after the consume tween, so the save receives the same amount the bar just
		// showed.
		m_scRef.GainExp(m_gainExp);
	}
}
