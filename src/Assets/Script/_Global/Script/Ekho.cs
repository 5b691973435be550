/*
 * Ekho is a static audio hub driven by one component that carries three AudioSources. Awake binds
 * the first source as the looping music channel and the third as the sound-effect channel, then
 * restores the mute flags and volumes saved in PlayerPrefs. Static methods play effects and music
 * through GrabAudioClip, which loads clips by name from Resources and caches them until CleanUp.
 * Effects can play as one-shots on the effect channel, at a world point, or on a given
 * GameObject's own AudioSource. Awake must run before any static method that touches the channels,
 * because the channels are only assigned there.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ekho : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake from the first AudioSource. Methods that use it without a null check
    /// depend on Awake having run first.
    /// </summary>
    public static AudioSource m_audioSourceMainBGMChannel;
    /// <summary>
    /// Assigned in Awake from the third AudioSource. One-shot effects and SetSEChannelPitch share
    /// this channel.
    /// </summary>
    public static AudioSource m_audioSourceSEChannel;

    /// <summary>
    /// Keyed by the bare clip name, without the sound folder prefix. Entries are added only on a
    /// successful load and are removed only by CleanUp.
    /// </summary>
    static Dictionary<string, AudioClip> m_audioClipPool = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Kept so that the static StopMusic can give iTween a target object. iTween then sends its
    /// completion message to StopPlayingMainChannel on this object.
    /// </summary>
    static GameObject m_gameObject;

    static string m_BGMVolumePrefName = "BGMVolume";
    static string m_SEVolumePrefName = "SEVolume";

    /// <summary>
    /// Mirrors the PlayerPrefs integers: 0 reads back as false and any other value as true.
    /// </summary>
    static bool m_BGMMute = false;
    static bool m_SEMute = false;
    static string m_BGMMutePrefName = "BGMMute";
    static string m_SEMutePrefName = "SEMute";

    void Awake()
    {
        useGUILayout = false;

        // The HasKey checks keep the default of false when no mute setting has ever been saved.
        if (PlayerPrefs.HasKey(m_BGMMutePrefName))
        {
            m_BGMMute = (PlayerPrefs.GetInt(m_BGMMutePrefName) == 0) ? false : true;
        }
        if (PlayerPrefs.HasKey(m_SEMutePrefName))
        {
            m_SEMute = (PlayerPrefs.GetInt(m_SEMutePrefName) == 0) ? false : true;
        }

        AudioSource[] audioSources = GetComponents<AudioSource>();
        m_gameObject     = gameObject;
        
        // Needs exactly three AudioSource components, and index 1 is not used here. With any other
        // count, this Awake assigns no channels and loads no volumes.
        if (audioSources.Length == 3)
        {
            m_audioSourceMainBGMChannel      = audioSources[0];
            m_audioSourceMainBGMChannel.loop = true;
            // In Unity a lower priority number wins when voices run short. Sources added for
            // GameObjects get 126, the effect channel 127 and music 128, so music is dropped
            // first.
            m_audioSourceMainBGMChannel.priority = 128;
            m_audioSourceMainBGMChannel.mute = m_BGMMute;
            m_audioSourceMainBGMChannel.PlayDelayed(0);
            
            m_audioSourceSEChannel           = audioSources[2];
            m_audioSourceSEChannel.loop      = false;
            m_audioSourceSEChannel.priority  = 127;
            m_audioSourceSEChannel.mute = m_SEMute;
            
            m_audioSourceSEChannel.PlayDelayed(0);

            // Runs after both channels are assigned, because LoadVolumePref skips any channel that
            // is still null.
            LoadVolumePref();
        }
        else {
            Debug.Log("Oops! Make sure there are exactly two audio sources component on GlobalSoundManager.");
        }
    }
	/// <summary>
	/// Switches the enabled state of both channels together. Unlike the mute setters, it stores
	/// nothing in PlayerPrefs.
	/// </summary>
	public static void setMusicEnable(bool enable)
	{
		if(enable)
		{
			m_audioSourceMainBGMChannel.enabled=true;
			m_audioSourceSEChannel.enabled=true;
		}
		else
		{
			Debug.Log("--------enable music");
			m_audioSourceMainBGMChannel.enabled=false;
			m_audioSourceSEChannel.enabled=false;
		}
	}
    /// <summary>
    /// Empties only the cache. The next GrabAudioClip call for each name loads the clip from
    /// Resources again.
    /// </summary>
    public static void CleanUp()
    {
        m_audioClipPool.Clear();
    }

    /// <summary>
    /// A volume is applied only when its key exists. Otherwise the channel keeps the volume it
    /// already had.
    /// </summary>
    public static void LoadVolumePref()
    {
        if (m_audioSourceMainBGMChannel != null)
        {
            if (PlayerPrefs.HasKey(m_BGMVolumePrefName))
            {
                m_audioSourceMainBGMChannel.volume = PlayerPrefs.GetFloat(m_BGMVolumePrefName, 0.38f);
            }
        }
        if (m_audioSourceSEChannel != null)
        {
            if (PlayerPrefs.HasKey(m_SEVolumePrefName))
            {
                m_audioSourceSEChannel.volume = PlayerPrefs.GetFloat(m_SEVolumePrefName, 0.58f);
            }
        }
    }

    /// <summary>
    /// Writes the channels' current volumes into PlayerPrefs, which LoadVolumePref reads back.
    /// </summary>
    public static void SaveVolumePref()
    {
        if (m_audioSourceMainBGMChannel != null)
        {
            PlayerPrefs.SetFloat(m_BGMVolumePrefName, m_audioSourceMainBGMChannel.volume);
        }
        if (m_audioSourceSEChannel != null)
        {
            PlayerPrefs.SetFloat(m_SEVolumePrefName, m_audioSourceSEChannel.volume);
        }
    }

    /// <summary>
    /// Updates the static flag, the live channel and the stored 1/0 value together, so Awake
    /// restores the same state on the next start.
    /// </summary>
    public static void SetBGMMute(bool mute)
    {
        m_BGMMute = mute;
        m_audioSourceMainBGMChannel.mute = mute;
        if (mute)
        {
            PlayerPrefs.SetInt(m_BGMMutePrefName, 1);
        }
        else
        {
            PlayerPrefs.SetInt(m_BGMMutePrefName, 0);
        }
    }
    public static void SetSEMute(bool mute)
    {
        m_SEMute = mute;
        m_audioSourceSEChannel.mute = mute;
        if (mute)
        {
            PlayerPrefs.SetInt(m_SEMutePrefName, 1);
        }
        else
        {
            PlayerPrefs.SetInt(m_SEMutePrefName, 0);
        }
    }
    public static bool GetBGMMute() { return m_BGMMute; }
    public static bool GetSEMute() { return m_SEMute; }

    /// <summary>
    /// Every PlaySound overload checks only the effect mute flag, so muting music never silences
    /// effects.
    /// </summary>
    public static void PlaySound(string clipName, float volume)
    {
        if(!m_SEMute)
        {
            m_audioSourceSEChannel.PlayOneShot(GrabAudioClip(clipName), volume);
        }
    }

    /// <summary>
    /// Only this overload rejects an empty name before calling GrabAudioClip.
    /// </summary>
    public static void PlaySound(string clipName)
    {
        if (!string.IsNullOrEmpty(clipName) && !m_SEMute)
        {
            m_audioSourceSEChannel.PlayOneShot(GrabAudioClip(clipName));
        }
    }

    /// <summary>
    /// Pitch is set on the shared effect channel, so every later one-shot played there uses it
    /// until it is set again.
    /// </summary>
    public static void SetSEChannelPitch(float pitch)
    {
        m_audioSourceSEChannel.pitch = pitch;
    }

    public static void PlaySound(string clipName, Vector3 position, float volume)
    {
        if (!m_SEMute)
        {
            // PlayClipAtPoint does not use the effect channel, so that channel's volume and pitch
            // do not apply. The effect mute flag still does.
            AudioSource.PlayClipAtPoint(GrabAudioClip(clipName), position, volume);
        }
    }

    public static void PlaySound(string clipName, Vector3 position)
    {
        if (!m_SEMute)
        {
            AudioSource.PlayClipAtPoint(GrabAudioClip(clipName), position);
        }
    }

    public static void PlaySound(string clipName, GameObject gameObject, float volume)
    {
        if (!m_SEMute)
        {
            // When the object has no AudioSource, one is added with linear rolloff out to 100
            // units. It stays on the object, so later calls reuse it.
            AudioSource audioSource = gameObject.audio;
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
                audioSource.priority = 126;
                audioSource.rolloffMode = AudioRolloffMode.Linear;
                audioSource.maxDistance = 100;
            }
            audioSource.PlayOneShot(GrabAudioClip(clipName), volume);
        }
    }

    /// <summary>
    /// Sets the source's clip and calls Play instead of PlayOneShot. This replaces whatever clip
    /// that source was playing.
    /// </summary>
    public static void PlaySound(string clipName, GameObject gameObject, float volume, bool loop)
    {
        if (!m_SEMute)
        {
            AudioSource audioSource = gameObject.audio;
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
                audioSource.priority = 126;
                audioSource.rolloffMode = AudioRolloffMode.Linear;
                audioSource.maxDistance = 100;
                audioSource.playOnAwake = false;
            }
            AudioClip audioClip = GrabAudioClip(clipName);
            if (audioClip == null)
            {
                return;
            }
            // A looping request for a clip with the same name that is already playing returns
            // early, so repeated calls do not restart it. Non-looping requests always restart.
            if (audioSource.clip != null && audioSource.clip.name == audioClip.name && audioSource.isPlaying && loop)
            {
                return;
            }
            // Loop and volume stay on the source afterwards. The stored volume also scales later
            // PlayOneShot calls made on that source by the other GameObject overload.
            audioSource.loop = loop;
            audioSource.volume = volume;
            audioSource.clip = audioClip;
            audioSource.Play();
        }
    }

    /// <summary>
    /// An unknown name leaves the current music untouched. Passing the clip that is already loaded
    /// only resumes it when stopped, so repeated calls do not restart the track.
    /// </summary>
    public static void PlayMusic(string clipName)
    {
        AudioClip audioClip = GrabAudioClip(clipName);

        if (audioClip != null)
        {
            if (m_audioSourceMainBGMChannel.clip != audioClip)
            {
                m_audioSourceMainBGMChannel.clip = audioClip;
                m_audioSourceMainBGMChannel.Play();
            }
            else
            {
                if (!m_audioSourceMainBGMChannel.isPlaying)
                    m_audioSourceMainBGMChannel.Play();
            }
        }

    }

    /// <summary>
    /// The fade path tweens the music volume to 0, then StopPlayingMainChannel stops playback and
    /// restores the saved volume. The direct path stops at once and leaves the volume as it is.
    /// </summary>
    public static void StopMusic(bool fade)
    {
        if (fade)
        {
            iTween.AudioTo(m_gameObject, iTween.Hash("audiosource", m_audioSourceMainBGMChannel, "volume", 0f, "oncomplete", "StopPlayingMainChannel"));
        }
        else
        {
            m_audioSourceMainBGMChannel.Stop();
        }
    }

    /// <summary>
    /// Reached only by name, through iTween's completion message. It restores the saved volume so
    /// the next PlayMusic is not silent after a fade to 0.
    /// </summary>
    void StopPlayingMainChannel()
    {
        m_audioSourceMainBGMChannel.volume = PlayerPrefs.GetFloat(m_BGMVolumePrefName, 0.35f);
        m_audioSourceMainBGMChannel.Stop();
    }
    
    /// <summary>
    /// Loads from ResourcePath.SoundPath + clipName, so "hit" becomes "Sounds/hit". Failed loads
    /// are not cached, so a missing clip is looked up and warned about again on each call.
    /// </summary>
    public static AudioClip GrabAudioClip(string clipName)
    {
        // Return in case of aleady in the clip pool
        if (!string.IsNullOrEmpty(clipName))
        {
            if (m_audioClipPool.ContainsKey(clipName))
            {
                return m_audioClipPool[clipName];
            }

            // Not in the pool? Let's bring it on!
            AudioClip audioClip = (AudioClip)Resources.Load(ResourcePath.SoundPath + clipName);
            if(audioClip!=null) {
                m_audioClipPool.Add(clipName, audioClip);
                return audioClip;
            }
            Debug.LogWarning("Clip not found: " + clipName);

            return null;
        }

        return null;
    }
}
