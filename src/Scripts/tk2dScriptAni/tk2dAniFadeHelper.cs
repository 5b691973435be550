/*
 * Routes animation events to fader and clipper components. Each handler uses intParameter as an
 * index into its array and floatParameter as the duration in seconds. It then starts a fade or
 * clip on the sprite fader, text-mesh fader or sprite clipper at that index. An index at or past
 * the array length is ignored.
 */
using UnityEngine;

public class tk2dAniFadeHelper : MonoBehaviour
{
	//アニメーションのイベントで指定したオブジェクトのフェードメソッドをまとめて呼ぶクラス
	public tk2dSpriteFader[] m_spriteFaders;
	public tk2dTextMeshFader[] m_textMeshFader;
    public tk2dSpriteCliper[] m_spriteClipper;
	
	private void FadeInSprite (AnimationEvent ae)
	{
		if (ae.intParameter < m_spriteFaders.Length)
		{
			m_spriteFaders[ae.intParameter].FadeIn(ae.floatParameter);
		}
	}
	
	public void FadeOutSprite (AnimationEvent ae)
	{
		if (ae.intParameter < m_spriteFaders.Length)
		{
			m_spriteFaders[ae.intParameter].FadeOut(ae.floatParameter);
		}
	}
	
	private void FadeInTextMesh (AnimationEvent ae)
	{
		if (ae.intParameter < m_textMeshFader.Length)
		{
			m_textMeshFader[ae.intParameter].FadeIn(ae.floatParameter);
		}
	}
	
	public void FadeOutTextMesh (AnimationEvent ae)
	{
		if (ae.intParameter < m_textMeshFader.Length)
		{
			m_textMeshFader[ae.intParameter].FadeOut(ae.floatParameter);
		}
	}

    private void ClipInSprite(AnimationEvent ae)
    {
        if (ae.intParameter < m_spriteClipper.Length)
        {
            m_spriteClipper[ae.intParameter].ClipIn(ae.floatParameter);
        }
    }

    public void ClipOutSprite(AnimationEvent ae)
    {
        if (ae.intParameter < m_spriteClipper.Length)
        {
            m_spriteClipper[ae.intParameter].ClipOut(ae.floatParameter);
        }
    }

    /// <summary>
    /// Empty, so an End animation event has a receiver.
    /// </summary>
    private void End() { }
}
