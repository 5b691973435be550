/*
 * Shows an averaged frame rate on an assigned text mesh, refreshed every m_updateInterval seconds
 * and coloured by speed bands. Nothing is measured while no text mesh is assigned.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    private float _m_accum   = 0; // FPS accumulated over the interval
	private int _m_frames = 0; // Frames drawn over the interval
    private float _m_timeleft; // Left time for current interval
        
    public tk2dTextMesh m_fpsSpriteText;
	public float m_updateInterval = 0.5f;
	
	void Start()
	{
        _m_timeleft = m_updateInterval;
	}
	
	void Update()
	{
        if (m_fpsSpriteText != null)
        {
            _m_timeleft -= Time.deltaTime;
            // Adds each frame's rate scaled by the time scale: deltaTime 0.02 at time scale 1 adds
            // 50. The figure shown is the mean of these per-frame rates.
            _m_accum += Time.timeScale / Time.deltaTime;
            ++_m_frames;
			
            // Interval ended - update GUI text and start new interval
			if( _m_timeleft <= 0.0 )
			{
                float fps = _m_accum / _m_frames;
                m_fpsSpriteText.text = Mathf.Round(fps).ToString();
                m_fpsSpriteText.Commit();
                // Bands: 40 and up is green, 30 up to 40 cyan, 20 up to 30 yellow, anything lower
                // red. An average of 35.6 shows "36" in cyan.
                if (fps >= 40) {
                    m_fpsSpriteText.color = Color.green;
                }
                else if (fps >= 30) {
                    m_fpsSpriteText.color = Color.cyan;
                }
                else if (fps >= 20) {
                    m_fpsSpriteText.color = Color.yellow;
                }
                else {
                    m_fpsSpriteText.color = Color.red;
                }
                
                // Starts a new interval with a cleared sum and frame count.
                _m_timeleft = m_updateInterval;
				_m_accum = 0.0F;
				_m_frames = 0;
            }
		}
	}
}
