/*
 * Fades the attached sprite's alpha with an iTween value tween over the given seconds: FadeIn goes
 * from m_minAlpha to m_maxAlpha and FadeOut goes back. Each step writes the value as alpha and
 * keeps the RGB. Both methods return false and start nothing if Awake found no sprite.
 */
using UnityEngine;

public class tk2dSpriteFader : MonoBehaviour
{
	private tk2dBaseSprite sprite;
	
	public float m_minAlpha = 0.0f;
	public float m_maxAlpha = 1.0f;
	
	private void Awake ()
	{
		sprite = GetComponent<tk2dBaseSprite>();
	}
	
	public bool FadeIn (float time)
	{
		if (sprite == null)
			return false;
		
		iTween.ValueTo(gameObject, iTween.Hash(	"from", m_minAlpha, "to", m_maxAlpha,
																"time", time, "onupdate", "OniTweenUpdate", 
																"onupdatetarget", gameObject));
		return true;
	}

	public bool FadeOut (float time)
	{
		if (sprite == null)
			return false;
		
		iTween.ValueTo(gameObject, iTween.Hash(	"from", m_maxAlpha, "to", m_minAlpha,
																"time", time, "onupdate", "OniTweenUpdate", 
																"onupdatetarget", gameObject));
		return true;
	}
	
	private void OniTweenUpdate (float v)
	{
		if (sprite != null)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, v);
		}
	}
}
