/*
 * Animates a bar's horizontal scale from zero up to a given length over one second, on an ease-out
 * curve.
 */
using UnityEngine;

public class UIBuddyRatingBar : MonoBehaviour
{
	public tk2dSprite m_bar;
	public void Set(float length)
	{
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			0f,
			"to",
			length,
			"time",
			1f,
			"easetype",
			iTween.EaseType.easeOutExpo,
			"onupdate",
			"OnTweenLengthUpdate",
			"onupdatetarget",
			base.gameObject
		}));
	}
	private void OnTweenLengthUpdate(float length)
	{
		this.m_bar.scale = new Vector3(length, 1f, 1f);
	}
}
