/*
 * Fades the attached text mesh with an iTween value tween between m_minAlpha and m_maxAlpha over
 * the given seconds. Each step sets that alpha on both of the mesh's colors, keeping their RGB.
 * Both methods return false and start nothing if Awake found no text mesh.
 */
using UnityEngine;

public class tk2dTextMeshFader : MonoBehaviour
{
	private tk2dTextMesh textMesh;
	
	public float m_minAlpha = 0.0f;
	public float m_maxAlpha = 1.0f;
	
	private void Awake ()
	{
		textMesh = GetComponent<tk2dTextMesh>();
	}
	
	public bool FadeIn (float time)
	{
		if (textMesh == null)
			return false;
		
		iTween.ValueTo(gameObject, iTween.Hash(	"from", m_minAlpha, "to", m_maxAlpha,
																"time", time, "onupdate", "OniTweenUpdate", 
																"onupdatetarget", gameObject));
		return true;
	}

	public bool FadeOut (float time)
	{
		if (textMesh == null)
			return false;
		
		iTween.ValueTo(gameObject, iTween.Hash(	"from", m_maxAlpha, "to", m_minAlpha,
																"time", time, "onupdate", "OniTweenUpdate", 
																"onupdatetarget", gameObject));
		return true;
	}
	
	private void OniTweenUpdate (float v)
	{
		if (textMesh != null)
		{
			textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, v);
			textMesh.color2 = new Color(textMesh.color2.r, textMesh.color2.g, textMesh.color2.b, v);
			// Commit pushes the new alphas to the rendered mesh.
			textMesh.Commit();
		}
	}
}
