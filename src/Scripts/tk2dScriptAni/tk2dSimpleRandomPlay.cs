/*
 * Replays the attached animated sprite at random intervals between m_minRandomTime and
 * m_maxRandomTime seconds, so copies of the object play out of step. Each play schedules the next.
 */
using UnityEngine;

public class tk2dSimpleRandomPlay : MonoBehaviour
{
    //個体差を出す感じで
    tk2dAnimatedSprite aniSprite;

    public float m_minRandomTime = 10.0f;
    public float m_maxRandomTime = 25.0f;
	
	// Use this for initialization
	void Start ()
    {
        aniSprite = GetComponent<tk2dAnimatedSprite>();
        Invoke("RandomPlay", Random.Range(m_minRandomTime, m_maxRandomTime));
	}

    void RandomPlay()
    {
        aniSprite.Play();
        Invoke("RandomPlay", Random.Range(m_minRandomTime, m_maxRandomTime));
    }
}
