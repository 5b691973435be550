/*
 * Plays the blink animation at random intervals. Awake schedules the first RandomPlay, and each
 * RandomPlay plays the clip and schedules itself again after a wait drawn between the min and max
 * times.
 */
using UnityEngine;

public class TeamEyeRandomPlay : MonoBehaviour {

	tk2dSpriteAnimator aniSprite;
	public float m_minRandomTime = 6.0f;
	public float m_maxRandomTime = 10.0f;
	public string m_eyeBlinkAnimationName = "eyeBlink";

	// Use this for initialization
	void Awake () {
		aniSprite = GetComponent<tk2dSpriteAnimator>();
		Invoke("RandomPlay", Random.Range(m_minRandomTime, m_maxRandomTime));
	}

	void RandomPlay() {
		aniSprite.Play(m_eyeBlinkAnimationName);
		Invoke("RandomPlay", Random.Range(m_minRandomTime, m_maxRandomTime));
	}

}
