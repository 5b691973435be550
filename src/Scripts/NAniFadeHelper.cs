/*
 * NGUIのゴニョゴニョAniファイル群内でのフェードアイン・アウト
 * をHelperクラスにした
 */

using UnityEngine;

public class NAniFadeHelper : MonoBehaviour
{
	/// <summary>
	/// m_labels, m_maxAlpha and m_minAlpha are parallel arrays: one index picks a label and its
	/// target alphas.
	/// </summary>
	public UILabel[] m_labels;
	public float[] m_maxAlpha;
	public float[] m_minAlpha;

	/// <summary>
	/// Animation event handler: intParameter picks the label and floatParameter is the tween
	/// duration in seconds. An index at or past either array's length is ignored.
	/// </summary>
	public void FadeInLabel(AnimationEvent ae)
	{
		if((ae.intParameter < m_labels.Length)
		&& (ae.intParameter < m_maxAlpha.Length))
			TweenAlpha.Begin(m_labels[ae.intParameter].gameObject, ae.floatParameter, m_maxAlpha[ae.intParameter]);
	}

	/// <summary>
	/// Same as FadeInLabel, but tweens toward m_minAlpha.
	/// </summary>
	public void FadeOutLabel(AnimationEvent ae)
	{
		if((ae.intParameter < m_labels.Length)
		&& (ae.intParameter < m_minAlpha.Length))
			TweenAlpha.Begin(m_labels[ae.intParameter].gameObject, ae.floatParameter, m_minAlpha[ae.intParameter]);
	}

	/// <summary>
	/// Empty, so an End animation event has a receiver and does nothing.
	/// </summary>
	private void End(){}
}
