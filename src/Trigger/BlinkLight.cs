/*
 * Makes a light flicker: one second after start, a new random target intensity is picked every 0.2
 * seconds, and each physics step moves the intensity toward the target by a fixed amount.
 */
using UnityEngine;

public class BlinkLight : MonoBehaviour {
	public Light m_campLight;
	public float m_minIntensity = 0.8f;
	public float m_maxIntensity = 1.8f;
	
	private float m_currentTargetIntensity = 1.2f;
	private float m_transSpeed = 0.03f;
		
	// Use this for initialization
	void Start () {
		Invoke ("StartBlink", 1);
	}
	
	void StartBlink ()
	{
		m_currentTargetIntensity = Random.Range (m_minIntensity, m_maxIntensity);
		Invoke ("StartBlink", 0.2f);
	}
	
	void FixedUpdate ()
	{
		if (m_campLight.intensity > m_currentTargetIntensity) {
			// Snaps to the target instead of stepping past it; from 1.2 toward 1.19, it lands at
			// 1.19 rather than 1.17.
			if (m_campLight.intensity - m_transSpeed < m_currentTargetIntensity) {
				m_campLight.intensity = m_currentTargetIntensity;
			} else {
				m_campLight.intensity -= m_transSpeed;
			}
			
		} else if (m_campLight.intensity < m_currentTargetIntensity) {
			if (m_campLight.intensity + m_transSpeed > m_currentTargetIntensity) {
				m_campLight.intensity = m_currentTargetIntensity;
			} else {
				m_campLight.intensity += m_transSpeed;
			}
		}
	}
}
