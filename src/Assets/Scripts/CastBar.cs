/*
 * Drives a cast progress bar. DoCast starts a timed cast and shows both sprites, each Run call
 * advances the timer and scales the bar, and the bar hides when the time is reached or
 * InterruptCast is called.
 */
using UnityEngine;

public class CastBar : MonoBehaviour {


	public tk2dSprite	m_barSprite;
	public tk2dSprite	m_frameSprite;

	float	m_targetCastTime;
	float	m_currentCastTime = 0f;

	bool 	m_isCasting = false;


	public void DoCast (float castTime) {
		m_isCasting = true;
		m_currentCastTime = 0f;
		m_targetCastTime = castTime;
		Show();
	}
	
	public void InterruptCast () {
		m_isCasting = false;
		m_targetCastTime = 0f;
		Hide();
	}

	/// <summary>
	/// With a 2 s cast and 0.5 s steps, the bar scales to 0.25, 0.5, 0.75 and 1. The next call
	/// finds the time reached and hides it.
	/// </summary>
	public void Run (float time) {
		if (m_isCasting) {
			if (m_currentCastTime < m_targetCastTime) {
				m_currentCastTime += time;
				
				float castProgress;
				if (m_targetCastTime <=0)
				{
					castProgress = 0f;
				}
				else
				{
					castProgress = m_currentCastTime / m_targetCastTime;
					if (castProgress > 1f) {
						castProgress = 1f;
					}
				}
				
				SetRate(castProgress);
			} else {
				m_isCasting = false;
				Hide();
			}
		}
	}

	public void SetFrameColor (Color color) {
		m_frameSprite.color = color;
	}

	public void SetBarColor (Color color) {
		m_barSprite.color = color;
	}
	
	void SetRate (float scaleRate) {
		m_barSprite.scale = new Vector3(scaleRate, 1f, 1f);
	}

	public void Show () {
		m_barSprite.gameObject.layer = 11;
		m_frameSprite.gameObject.layer = 11;
	}
	
	public void Hide () {
		m_barSprite.gameObject.layer = 31;
		m_frameSprite.gameObject.layer = 31;
	}
}
