/*
 * Plays the chapter title animation. Awake preloads the boom sound and randomly shows or hides the
 * cloud. PlayChapterTitleAnimation sets three sprites named from the chapter number, stores a
 * callback and plays the Animation component. PlayBoom plays the sound, and Finish invokes the
 * stored callback.
 */
using UnityEngine;

public class ChapterTitle : MonoBehaviour 
{
	public delegate void OnChapterTitleAnimationEnd();
	
	public tk2dSprite m_chapterNum;
	public tk2dSprite m_chapterTitle;
	public tk2dSprite m_chapterTitleEn;
	public GameObject m_cloud;
	
	private OnChapterTitleAnimationEnd m_onChapterTitleAnimationEnd;

	void Awake()
	{
		SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		Ekho.GrabAudioClip(soundSpecific.m_titleBoomSE);
		
		if (Util.RandomBool())
		{
			m_cloud.SetActive(true);
		}
		else
		{
			m_cloud.SetActive(false);
		}
	}

	public void PlayChapterTitleAnimation(int chapter, OnChapterTitleAnimationEnd onChapterTitleAnimationEnd)
	{
		// For example, chapter 3 selects the sprites "3_1", "3_2" and "3_3".
		m_chapterNum.SetSprite(chapter.ToString() + "_1");
		m_chapterTitle.SetSprite(chapter.ToString() + "_2");
		m_chapterTitleEn.SetSprite(chapter.ToString() + "_3");

		m_onChapterTitleAnimationEnd = onChapterTitleAnimationEnd;
		animation.Play();
	}
	
	public void PlayBoom()
	{
		SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
		Ekho.PlaySound(soundSpecific.m_titleBoomSE);
	}

	public void Finish()
	{
		// Finish called before PlayChapterTitleAnimation finds no callback and does nothing.
		if (m_onChapterTitleAnimationEnd != null)
		{
			m_onChapterTitleAnimationEnd();
		}
	}
}
