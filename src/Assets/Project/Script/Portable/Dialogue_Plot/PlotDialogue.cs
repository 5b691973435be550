/*
 * Plays a scripted dialogue scene ("plot") that Hermes.GetPlot looks up by ID, stepping through
 * its clips one tap at a time. Play stores the finish callback and schedules a bring-in sequence
 * through MonoBehaviour.Invoke, which takes method names as strings. The bring-in slides in the
 * borders and the speaker box, then shows the first clip. Each clip sets portraits, sprites,
 * facing and depth, may start background crossfades, character animations and music, then shows
 * its text and waits for OnContinueButton or OnSkipButton. After the last clip or a skip, a
 * bring-out sequence fades everything, Reset restores the default look, and the callback runs.
 */
using UnityEngine;

public class PlotDialogue : MonoBehaviour 
{
	public delegate void PlotDialogueFinishDelegate();
	/// <summary>
	/// Stored only when Play succeeds, and invoked 1 s after the bring-out finishes.
	/// </summary>
	private PlotDialogueFinishDelegate m_plotDialogueFinishDelegate;

	public tk2dSprite m_backGround1;
	public tk2dSprite m_backGround2;
	/// <summary>
	/// Which of the two background sprites is showing; null until the first clip with a background.
	/// Changes alternate between the two so one can fade out while the other fades in. Reset does
	/// not clear it, so a later plot continues alternating from where the last one stopped.
	/// </summary>
	private tk2dSprite m_currentDisplayingBackGround;
	
	public GameObject m_bottomSpeakerGroup;
	public tk2dSprite m_bottomPortrait;
	public UILabel m_bottomNameTextMesh;
	public tk2dSprite m_bottomTextFrame;
	public UILabel m_bottomText;

	public DialogueCharacter    m_leftCharacter;
	public DialogueCharacter  	m_rightCharacter;
	public tk2dSprite       	m_leftCharacterEmo;
	public tk2dSprite       	m_rightCharacterEmo;

    public DialogueCharacter    m_leftCharacter1;
    public DialogueCharacter    m_rightCharacter1;
    public tk2dSprite            m_leftCharacter1Emo;
    public tk2dSprite            m_rightCharacter1Emo;

	public tk2dSprite m_upperBorder;
	public tk2dSprite m_bottomBorder;
	public tk2dSprite m_continueIndicator;

	public GameObject m_leftAniRoot;
    public GameObject m_leftAniRoot1;
	public GameObject m_rightAniRoot;
    public GameObject m_rightAniRoot1;

	/// <summary>
	/// True from a successful Play until SetBringOutComplete; while it is true, Play refuses new
	/// plots.
	/// </summary>
	private bool m_plotIsPlaying = false;
	/// <summary>
	/// Both flags start true. Each sequence clears its flag on entry and sets it at its last timed
	/// step, so a second BringIn or BringOut during the animation is ignored.
	/// </summary>
	private bool m_bringInComplete = true;
	private bool m_bringOutComplete = true;

	public GameObject m_continueButton;
	public GameObject m_skipButton;
	/// <summary>
	/// Set only once the current clip's text is displayed. Both buttons do nothing until then, so a
	/// tap during the 0.4 s animation delay cannot advance or skip.
	/// </summary>
	private bool m_enableContinue = false;

	private Plot m_playingPlot;
	/// <summary>
	/// Index of the clip on screen; it also forms the localized line key in DisplayPlotText.
	/// </summary>
	private int m_playingPlotClipIndex;
	private PlotClip m_currentPlayingPlotClip;


	/// <summary>
	/// Returns true only when no plot is playing and the ID is found; otherwise only the font
	/// rescan happens and the callback is not stored. The bring-in starts 0.8 s later, and clip 0
	/// is set up at 1.4 s (0.8 + 0.6).
	/// </summary>
	public bool Play(string ID, PlotDialogueFinishDelegate plotDialogueFinish)
	{
        // Runs on every call, even when the request is rejected.
        LocalizeFontSwitcher.ScanAndReplaceAllLocalizedLabelInGameObjectByUsingLanguage(gameObject);

		if( m_plotIsPlaying == false)
		{
			m_playingPlot = Hermes.GetPlot(ID);
			if(m_playingPlot != null)
			{
				m_playingPlotClipIndex = 0;
				m_plotDialogueFinishDelegate = plotDialogueFinish;
				m_plotIsPlaying = true;
				// Invoke finds the method by name, so renaming BeginPlay or any other invoked
				// method here breaks the timing chain without a compile error.
				Invoke("BeginPlay",0.8f);

				return true;
			}
		}

		return false;
	}

	void BeginPlay()
	{
		BringIn();
		m_continueButton.gameObject.SetActive(true);
		m_skipButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// The border slides at 0 s, the speaker box at 0.2 s, and at 0.6 s the flag is restored and
	/// the first clip plays.
	/// </summary>
	void BringIn()
	{
		if(m_bringInComplete == true)
		{
			m_bringInComplete = false;
		 	BringInBorder();
			Invoke("BringInSpeakers",0.2f);
			Invoke("SetBringInComplete",0.6f);
		}
	}

	void BringInBorder()
	{
		m_upperBorder.animation.Play("UpperBorderSlideIn");
		m_bottomBorder.animation.Play("BottomBorderSlideIn");
	}

	void BringInSpeakers()
	{
		m_bottomSpeakerGroup.animation.Play("BottomSpeakerSlideIn");
	}

	void SetBringInComplete()
	{
		m_bringInComplete = true;
		PlayPlotClip();
	}

	/// <summary>
	/// Measured from the call: characters and the speaker box go at once, the background fades at
	/// 0.4 s, the borders slide at 0.6 s, and at 1.0 s SetBringOutComplete resets the view. The
	/// finish callback follows at 2.0 s. Music stops right away when the plot asks for it.
	/// </summary>
	void BringOut()
	{
		if(m_bringOutComplete)
		{
			m_bringOutComplete = false;
			BringOutCharacters();
			BringOutSpeakers();
			Invoke("BringOutBG",0.4f);
			Invoke("BringOutBorder",0.6f);
			Invoke("SetBringOutComplete",1f);
			m_skipButton.SetActive(false);
			if(m_playingPlot.m_stopBGMWhenFinish)
			{
				Ekho.StopMusic(true);	
			}
		}

	}

	void BringOutBorder()
	{
		m_upperBorder.animation.Play("UpperBorderSlideOut");
		m_bottomBorder.animation.Play("BottomBorderSlideOut");
	}

	void BringOutBG()
	{
		if(m_currentDisplayingBackGround != null)
		{
			m_currentDisplayingBackGround.animation.Play("tk2dSpriteFadeOut");
		}
	}

	void BringOutSpeakers()
	{
		m_bottomSpeakerGroup.animation.Play("BottomSpeakerSlideOut");
	}

	/// <summary>
	/// All four characters and their emotion sprites fade, whichever of them the plot used.
	/// </summary>
	void BringOutCharacters()
	{
		m_leftCharacter.PlayAnimation("tk2dSpriteFadeOut");
		m_leftCharacterEmo.animation.Play("tk2dSpriteFadeOut");

        m_leftCharacter1.PlayAnimation("tk2dSpriteFadeOut");
        m_leftCharacter1Emo.animation.Play("tk2dSpriteFadeOut");


		m_rightCharacter.PlayAnimation("tk2dSpriteFadeOut");
		m_rightCharacterEmo.animation.Play("tk2dSpriteFadeOut");

        m_rightCharacter1.PlayAnimation("tk2dSpriteFadeOut");
        m_rightCharacter1Emo.animation.Play("tk2dSpriteFadeOut");
	}

	/// <summary>
	/// Flags are cleared before the callback is scheduled, so the callback can call Play again at
	/// once.
	/// </summary>
	void SetBringOutComplete()
	{
		Reset();
		m_bringOutComplete = true;
		m_plotIsPlaying = false;
		m_continueButton.gameObject.SetActive(false);
		m_skipButton.gameObject.SetActive(false);
		Invoke("CallPlotDialogueFinish",1f);
	}

	void CallPlotDialogueFinish()
	{
		m_plotDialogueFinishDelegate();
	}
	/// <summary>
	/// An index past the end ends the plot. With 3 clips, taps show indices 0, 1 and 2, and the tap
	/// that makes it 3 triggers BringOut; a plot with no clips brings out right after the bring-in.
	/// When the clip has background, music or animation work, the text waits 0.4 s so that work
	/// starts first.
	/// </summary>
	void PlayPlotClip()
	{
		if(m_playingPlot.ClipCount() > m_playingPlotClipIndex)
		{
			m_currentPlayingPlotClip = m_playingPlot.m_plotClips[m_playingPlotClipIndex];
			SetupAllSprites();
			if( DoAniSound() == true)
			{
				Invoke("DisplayPlotText",0.4f);
			}
			else
			{
				DisplayPlotText();	
			}
		}
		else
		{
			BringOut();
		}
	}

	/// <summary>
	/// An empty file name leaves the previous sprite in place, so a clip only needs to list what
	/// changes. The speaker name label is rewritten for every clip.
	/// </summary>
	void SetupAllSprites()
	{
		if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_bottomPortraitFileName) == false)
			m_bottomPortrait.SetSprite(m_currentPlayingPlotClip.m_bottomPortraitFileName);

		m_bottomNameTextMesh.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.PlotSpeakerName, GameDef.UsingLanguage,
			 															m_currentPlayingPlotClip.m_bottomNameStringID);
        NGUITools.Broadcast("Refresh");

		if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_leftCharacterFileName) == false)
			m_leftCharacter.SetSprite(m_currentPlayingPlotClip.m_leftCharacterFileName);
		if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_rightCharacterFileName) == false)			
			m_rightCharacter.SetSprite(m_currentPlayingPlotClip.m_rightCharacterFileName);

        if (string.IsNullOrEmpty(m_currentPlayingPlotClip.m_leftCharacter1FileName) == false)
            m_leftCharacter1.SetSprite(m_currentPlayingPlotClip.m_leftCharacter1FileName);
        if (string.IsNullOrEmpty(m_currentPlayingPlotClip.m_rightCharacter1FileName) == false)
            m_rightCharacter1.SetSprite(m_currentPlayingPlotClip.m_rightCharacter1FileName);

		// A reset flag returns the character to its origin at full alpha and makes its emotion
		// sprite opaque while keeping its tint, undoing earlier shifts and fades.
		if(m_currentPlayingPlotClip.m_leftCharacterReset)
		{
			m_leftCharacter.SetLocalPosition(Vector3.zero);
			m_leftCharacter.ResetAlpha();
			m_leftCharacterEmo.color = new Color(m_leftCharacterEmo.color.r ,m_leftCharacterEmo.color.g ,m_leftCharacterEmo.color.b,1.0f);

		}

		if(m_currentPlayingPlotClip.m_rightCharacterReset)
		{
			m_rightCharacter.SetLocalPosition(Vector3.zero);
			m_rightCharacter.ResetAlpha();
			m_rightCharacterEmo.color = new Color(m_rightCharacterEmo.color.r ,m_rightCharacterEmo.color.g ,m_rightCharacterEmo.color.b,1.0f);			
		}

		if (m_currentPlayingPlotClip.m_leftCharacter1Reset)
        {
            m_leftCharacter1.SetLocalPosition(Vector3.zero);
            m_leftCharacter1.ResetAlpha();

            m_leftCharacter1Emo.color = new Color(m_leftCharacter1Emo.color.r, m_leftCharacter1Emo.color.g, m_leftCharacter1Emo.color.b, 1.0f);

        }

        if (m_currentPlayingPlotClip.m_rightCharacter1Reset)
        {
            m_rightCharacter1.SetLocalPosition(Vector3.zero);
            m_rightCharacter1.ResetAlpha();
            m_rightCharacter1Emo.color = new Color(m_rightCharacter1Emo.color.r, m_rightCharacter1Emo.color.g, m_rightCharacter1Emo.color.b, 1.0f);
        }

		// An X scale of -2 mirrors the sprite. Left-side characters are mirrored only for Right
		// and right-side ones only for Left; every other value gives an unmirrored scale of 2.
		if(m_currentPlayingPlotClip.m_leftCharacterDirection == PlotClip.SpriteDirection.Right)
		{
			m_leftCharacter.SetScale(new Vector3(-2.0f ,2.0f ,2.0f));
		}
		else
		{
			m_leftCharacter.SetScale(new Vector3(2.0f ,2.0f ,2.0f));			
		}

		if(m_currentPlayingPlotClip.m_rightCharacterDirection == PlotClip.SpriteDirection.Left)
		{
			m_rightCharacter.SetScale(new Vector3(-2.0f ,2.0f ,2.0f));
		}
		else
		{
			m_rightCharacter.SetScale(new Vector3(2.0f ,2.0f ,2.0f));			
		}

		if(m_currentPlayingPlotClip.m_leftCharacter1Direction == PlotClip.SpriteDirection.Right)
		{
			m_leftCharacter1.SetScale(new Vector3(-2.0f ,2.0f ,2.0f));
		}
		else
		{
			m_leftCharacter1.SetScale(new Vector3(2.0f ,2.0f ,2.0f));			
		}
		
		if(m_currentPlayingPlotClip.m_rightCharacter1Direction == PlotClip.SpriteDirection.Left)
		{
			m_rightCharacter1.SetScale(new Vector3(-2.0f ,2.0f ,2.0f));
		}
		else
		{
			m_rightCharacter1.SetScale(new Vector3(2.0f ,2.0f ,2.0f));			
		}


		if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_leftCharacterEmotion) == false)
			m_leftCharacterEmo.SetSprite(m_currentPlayingPlotClip.m_leftCharacterEmotion);
		if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_rightCharacterEmotion) == false)
			m_rightCharacterEmo.SetSprite(m_currentPlayingPlotClip.m_rightCharacterEmotion);

		if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_leftCharacter1Emotion) == false)
			m_leftCharacter1Emo.SetSprite(m_currentPlayingPlotClip.m_leftCharacter1Emotion);
		
		
		if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_rightCharacter1Emotion) == false)
			m_rightCharacter1Emo.SetSprite(m_currentPlayingPlotClip.m_rightCharacter1Emotion);

		// Only z of each animation root changes; x and y are left to the root's own animations.
		// The clip's depth passes through an int cast before becoming z.
		m_leftAniRoot.transform.localPosition =  new Vector3(m_leftAniRoot.transform.localPosition.x ,m_leftAniRoot.transform.localPosition.y ,(int)m_currentPlayingPlotClip.m_leftCharacterDepth);
		m_rightAniRoot.transform.localPosition =  new Vector3(m_rightAniRoot.transform.localPosition.x ,m_rightAniRoot.transform.localPosition.y ,(int)m_currentPlayingPlotClip.m_rightCharacterDepth);
	
        m_leftAniRoot1.transform.localPosition = new Vector3(m_leftAniRoot1.transform.localPosition.x, m_leftAniRoot1.transform.localPosition.y, (int)m_currentPlayingPlotClip.m_leftCharacter1Depth);
        m_rightAniRoot1.transform.localPosition = new Vector3(m_rightAniRoot1.transform.localPosition.x, m_rightAniRoot1.transform.localPosition.y, (int)m_currentPlayingPlotClip.m_rightCharacter1Depth);
	}

	/// <summary>
	/// Returns false and does nothing when the clip has no such work. A sound file alone counts as
	/// work, but DisplayPlotText plays it. Background, character animations and music are started
	/// here in that order.
	/// </summary>
	bool DoAniSound()
	{
		if(CurrentClipHasAniOrSounds())
		{

			if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_backGroundFileName) == false)
			{
				// The new image goes into whichever sprite is hidden, which fades in while the
				// visible one fades out. The first background has nothing to fade out, so it uses
				// m_backGround1 alone.
				if(m_currentDisplayingBackGround == m_backGround1)
				{
					// The collection and the sprite share one name: "zdb_" plus the clip's file
					// name. If loading fails, only an error is logged and the fade-in still runs
					// on that sprite's previous image.
					string spriteName = "zdb_" + m_currentPlayingPlotClip.m_backGroundFileName;
					tk2dSpriteCollectionData spriteCollection = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(spriteName);
					if(spriteCollection != null)m_backGround2.SetSprite(spriteCollection, spriteName);
					else Debug.LogError("Oops! " + spriteName + " load failed.");
					m_backGround2.animation.Play("tk2dSpriteFadeIn");
					m_backGround1.animation.Play("tk2dSpriteFadeOut");
					m_currentDisplayingBackGround = m_backGround2;
				}
				else if(m_currentDisplayingBackGround == m_backGround2)
				{
					string spriteName = "zdb_" + m_currentPlayingPlotClip.m_backGroundFileName;					
					tk2dSpriteCollectionData spriteCollection = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(spriteName);
					if(spriteCollection != null)m_backGround1.SetSprite(spriteCollection, spriteName);
					else Debug.LogError("Oops! " + spriteName + " load failed.");	                	
					m_backGround1.animation.Play("tk2dSpriteFadeIn");
					m_backGround2.animation.Play("tk2dSpriteFadeOut");
					m_currentDisplayingBackGround = m_backGround1;
				}
				else
				{
					string spriteName = "zdb_" + m_currentPlayingPlotClip.m_backGroundFileName;
					tk2dSpriteCollectionData spriteCollection = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(spriteName);
					if(spriteCollection != null)m_backGround1.SetSprite(spriteCollection, spriteName);
					else Debug.LogError("Oops! " + spriteName + " load failed.");
					m_backGround1.animation.Play("tk2dSpriteFadeIn");
					m_currentDisplayingBackGround = m_backGround1;
				}
			}

			PlayCharacterSpriteAnimation(m_leftCharacter,
			                              m_leftCharacterEmo,
			                              m_currentPlayingPlotClip.m_leftCharacterAniType);

			PlayCharacterSpriteAnimation(m_rightCharacter,
			                              m_rightCharacterEmo,
			                              m_currentPlayingPlotClip.m_rightCharacterAniType);

			PlayCharacterSpriteAnimation(m_leftCharacter1,
			                              m_leftCharacter1Emo,
			                              m_currentPlayingPlotClip.m_leftCharacter1AniType);

			PlayCharacterSpriteAnimation(m_rightCharacter1,
			                              m_rightCharacter1Emo,
			                              m_currentPlayingPlotClip.m_rightCharacter1AniType);

			// A music file takes precedence, so m_stopMusic is ignored when both are set.
			if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_playMusicFileName) == false)
			{
				Ekho.PlayMusic(m_currentPlayingPlotClip.m_playMusicFileName);
			}
			else if(m_currentPlayingPlotClip.m_stopMusic)
			{
				Ekho.StopMusic(false);
			}
			return true;			
		}
		return false;		
	}

	bool CurrentClipHasAniOrSounds()
	{
		if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_backGroundFileName) == false || 
		   string.IsNullOrEmpty(m_currentPlayingPlotClip.m_playSoundFileName) == false ||
		   string.IsNullOrEmpty(m_currentPlayingPlotClip.m_playMusicFileName) == false ||
		   m_currentPlayingPlotClip.m_stopMusic ||
		   m_currentPlayingPlotClip.m_leftCharacterAniType != PlotClip.PlotAniType.None ||
		   m_currentPlayingPlotClip.m_rightCharacterAniType != PlotClip.PlotAniType.None || 
           m_currentPlayingPlotClip.m_leftCharacter1AniType != PlotClip.PlotAniType.None ||
           m_currentPlayingPlotClip.m_rightCharacter1AniType != PlotClip.PlotAniType.None )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// FadeIn first makes the character and its emotion sprite transparent so the fade starts from
	/// zero alpha. FadeOut starts from the current alpha. The shake and shift types go through
	/// PlayParentAnimation and leave the emotion sprite alone. None and any unlisted value do
	/// nothing.
	/// </summary>
	void PlayCharacterSpriteAnimation(DialogueCharacter dialogCharacter, tk2dSprite characterEmojiSprite, PlotClip.PlotAniType aniType)
	{
		switch(aniType)
		{
		case PlotClip.PlotAniType.FadeIn:
			dialogCharacter.SetTransparent();
			dialogCharacter.PlayAnimation("tk2dSpriteFadeIn");
			characterEmojiSprite.color = new Color(characterEmojiSprite.color.r ,characterEmojiSprite.color.g ,characterEmojiSprite.color.b,0.0f);
			characterEmojiSprite.animation.Play("tk2dSpriteFadeIn");
			break;

		case PlotClip.PlotAniType.FadeOut:
			dialogCharacter.PlayAnimation("tk2dSpriteFadeOut");
			characterEmojiSprite.animation.Play("tk2dSpriteFadeOut");
			break;

		case PlotClip.PlotAniType.VerticalShake:
			dialogCharacter.PlayParentAnimation("CharacterVerticalShake");
			break;

		case PlotClip.PlotAniType.HorizontalShake:
			dialogCharacter.PlayParentAnimation("CharacterHorizontalShake");
			break;

		case PlotClip.PlotAniType.ShiftLeft:
			dialogCharacter.PlayParentAnimation("CharacterShiftLeft");
			break;

		case PlotClip.PlotAniType.ShiftRight:
			dialogCharacter.PlayParentAnimation("CharacterShiftRight");
			break;

		case PlotClip.PlotAniType.ShiftFromLeft:
			dialogCharacter.PlayParentAnimation("CharacterShiftFromLeft");
			break;

		case PlotClip.PlotAniType.ShiftFromRight:
			dialogCharacter.PlayParentAnimation("CharacterShiftFromRight");
			break;
		}

	}

	/// <summary>
	/// The line key is plot ID, clip index and "_b"; for a plot with ID P at clip 2 it is "P_2_b".
	/// </summary>
	void DisplayPlotText()
	{
		string text = Hermes.GetLine( GameDef.UsingLanguage, 
		                              m_playingPlot.ID(),
		                              m_playingPlot.ID() + "_" + m_playingPlotClipIndex.ToString() + "_b"); 

		// Only this speaker name ID switches the body text to GameDef.GetAlienFont. Every other
		// clip sets the language font again, so the alien font does not carry over.
		if(m_currentPlayingPlotClip.m_bottomNameStringID == "004208")
		{
			m_bottomText.trueTypeFont = GameDef.GetAlienFont();
			m_bottomText.text = text;
		}
		else
		{
			m_bottomText.trueTypeFont = GameDef.GetFontByUsingLanguage();
			m_bottomText.text = text;
		}
		// The frame keeps a white tint and takes its alpha from the clip.
		m_bottomTextFrame.color = new Color( 1f, 1f, 1f, m_currentPlayingPlotClip.m_bottomFrameAlpha);

		if(m_currentPlayingPlotClip.m_bottomFrameAniType == PlotClip.PlotTextFrameAni.Shake)
		{
			m_bottomSpeakerGroup.transform.parent.animation.Play("SpeakerGroupShake");
		}

		m_enableContinue = true;
		m_continueIndicator.renderer.enabled = true;

		if(string.IsNullOrEmpty(m_currentPlayingPlotClip.m_playSoundFileName) == false)
		{
			Ekho.PlaySound(m_currentPlayingPlotClip.m_playSoundFileName);
		}
	}

	/// <summary>
	/// Has no caller in this class. Each accepted tap advances one clip and closes the gate until
	/// the next text is displayed.
	/// </summary>
	void OnContinueButton()
	{
		if(m_enableContinue)
		{
			m_playingPlotClipIndex++;
			m_enableContinue = false;
			m_continueIndicator.renderer.enabled = false; 
			PlayPlotClip();
		}
	}

	/// <summary>
	/// A skip is accepted only while text is on screen, and it leads into the same BringOut as
	/// reaching the end.
	/// </summary>
	void OnSkipButton()
	{
		if(m_enableContinue)
		{
			m_enableContinue = false;
			m_continueIndicator.renderer.enabled = false; 
			m_skipButton.SetActive(false);
			BringOut();
		}
	}

	/// <summary>
	/// Also run by SetBringOutComplete. Stops every animation, returns characters to their origin
	/// at full alpha, loads fixed default sprite names into every image and blanks both labels.
	/// </summary>
	public void Reset()
	{
		HardResetAnimation(m_upperBorder.animation);
		HardResetAnimation(m_bottomBorder.animation);
		HardResetAnimation(m_bottomSpeakerGroup.animation);
		HardResetAnimation(m_backGround1.animation);
		HardResetAnimation(m_backGround2.animation);
		m_leftCharacter.HardResetAnimation();
		HardResetAnimation(m_leftCharacterEmo.animation);
		m_rightCharacter.HardResetAnimation();
		HardResetAnimation(m_rightCharacterEmo.animation);
        m_leftCharacter1.HardResetAnimation();
        HardResetAnimation(m_leftCharacter1Emo.animation);
        m_rightCharacter1.HardResetAnimation();
        HardResetAnimation(m_rightCharacter1Emo.animation);

		m_leftCharacter.SetLocalPosition(Vector3.zero);
		m_leftCharacter.ResetAlpha();
		m_leftCharacterEmo.color = Color.white;
		m_rightCharacter.SetLocalPosition(Vector3.zero);
		m_rightCharacter.ResetAlpha();
		m_rightCharacterEmo.color = Color.white;
        m_leftCharacter1.SetLocalPosition(Vector3.zero);
        m_leftCharacter1.ResetAlpha();
		m_leftCharacter1Emo.color = Color.white;
        m_rightCharacter1.SetLocalPosition(Vector3.zero);
        m_rightCharacter1.ResetAlpha();
        m_rightCharacter1Emo.color = Color.white;

		m_backGround1.SetSprite(tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("zdb_0"),"zdb_0");
		m_backGround2.SetSprite(tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("zdb_0"),"zdb_0");
		m_bottomPortrait.SetSprite("0");
	    m_bottomNameTextMesh.text = string.Empty;
		m_bottomText.text = string.Empty;
        NGUITools.Broadcast("Refresh");

		m_bottomTextFrame.color = Color.white;
		m_leftCharacter.SetSprite("0");
		m_rightCharacter.SetSprite("0");
		m_leftCharacter1.SetSprite("0"); 
		m_rightCharacter1.SetSprite("0");
		m_leftCharacterEmo.SetSprite("Empty");
		m_rightCharacterEmo.SetSprite("Empty");
		m_leftCharacter1Emo.SetSprite("Empty");
		m_rightCharacter1Emo.SetSprite("Empty");
	}

	/// <summary>
	/// Play, Sample and Stop apply the default clip's pose at once and then halt it, leaving the
	/// object posed rather than animating.
	/// </summary>
	void HardResetAnimation(Animation ani)
	{
		ani.Play();
		ani.Sample();
		ani.Stop();
	}
}
