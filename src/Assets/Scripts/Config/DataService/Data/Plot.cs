/*
 * Defines the XML-serializable data for a plot: an ID, a flag for stopping background music when
 * the plot ends, and an ordered list of clips, each describing one step of a dialogue scene. Each
 * clip holds the bottom text frame settings (portrait, name string ID, alpha, animation), four
 * character slots named left, right, left1 and right1 with sprite, emotion, facing, depth, reset
 * flag and animation, plus background, sound effect, music, stop-music and tutorial settings. Plot
 * itself only creates clips with default values through NewClip, while PlotClip's copy constructor
 * lets a caller derive a new clip from an existing one. Nested enums supply the allowed
 * directions, animations and depths.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 剧情Collection
/// </summary>
[XmlRoot("Plot")]
public class Plot
{
	/// <summary>
	/// Written as the plotID attribute of the Plot root element rather than as a child element; it
	/// stays null when the parameterless constructor is used and nothing sets it.
	/// </summary>
	[XmlAttribute("plotID", DataType = "string")]
	public string m_ID;
	
    /// <summary>
    /// 剧情结束时停止背景音乐
    /// </summary>
    [XmlElement("SBGM")]
    public bool m_stopBGMWhenFinish = true;
    
    /// <summary>
    /// Serialized as a PlotClipList element holding one PlotClip element per entry, and list order
    /// is the order in which clips are stored and read back.
    /// </summary>
    [XmlArray("PlotClipList"), XmlArrayItem("PlotClip", typeof(PlotClip))]
    public List<PlotClip> m_plotClips = new List<PlotClip>();

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to create the object before it fills
    /// the fields from XML.
    /// </summary>
    public Plot() { }

    /// <summary>
    /// Sets only the ID; the clip list starts empty and m_stopBGMWhenFinish keeps its initializer
    /// value of true.
    /// </summary>
    public Plot(string ID) { m_ID = ID; }

    /// <summary>
    /// 建立一个新对话
    /// </summary>
    public void NewClip()
    {
        if (m_plotClips.Count > 0)
        {
            // Appends one clip carrying the PlotClip field defaults at the end of the list.
            m_plotClips.Add(new PlotClip());
        }
        else
        {
            m_plotClips.Add(new PlotClip());
        }
    }

    /// <summary>
    /// 建立一个新对话
    /// </summary>
    public bool NewClip(int index)
    {
        // Valid positions run from 0 to the clip count inclusive. Example with 3 clips: index 3
        // appends, index 1 inserts before the current second clip and shifts it and the third up
        // by one, and index 4 or -1 returns false without changing the list.
        if (index >= 0)
        {
            if (index == m_plotClips.Count)
            {
                // An index equal to the count means the end of the list, so the append overload
                // handles it.
                NewClip();
                return true;
            }
            else if (index < m_plotClips.Count)
            {
                m_plotClips.Insert(index, new PlotClip());
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// @return 剧情片段的数量
    /// </summary>
    public int ClipCount()
    {
        // Equals the number of PlotClip elements that will be written under PlotClipList.
        return m_plotClips.Count;
    }
	
	/// <summary>
	/// Return the ID
	/// </summary>
	public string ID()
	{
		return m_ID;
	}
}

/// <summary>
/// 剧情片段
/// </summary>
[XmlType("PlotClip")]
public class PlotClip
{
    /// <summary>
    /// Used by XmlSerializer and by NewClip; the field initializers below make the default clip:
    /// empty file names and IDs, alpha 1, emotions set to "Empty", no animations, no resets, and
    /// depths Far, Nearest, Farest and Near for the left, left1, right and right1 slots.
    /// </summary>
    public PlotClip()
    {
    }

    /// <summary>
    /// Copies each of the clip's serialized fields from the source, so the new clip starts as a
    /// field-for-field duplicate. Every field is a string, float, bool or enum, so the two clips
    /// share no mutable object and editing one leaves the other unchanged. A null source throws
    /// NullReferenceException on the first access. A field added to PlotClip has to be copied here
    /// as well, or copies made this way fall back to that field's initializer.
    /// </summary>
    public PlotClip(PlotClip originPlotClip)
    {
        // 对话框的头像
        m_bottomPortraitFileName = originPlotClip.m_bottomPortraitFileName;

        // 对话框中的角色名字
        m_bottomNameStringID = originPlotClip.m_bottomNameStringID;

        // 对话框透明度
        m_bottomFrameAlpha = originPlotClip.m_bottomFrameAlpha;

        // 左侧角色名
        m_leftCharacterFileName = originPlotClip.m_leftCharacterFileName;

        // 右侧角色名
        m_rightCharacterFileName = originPlotClip.m_rightCharacterFileName;

        // 左侧角色朝向
        m_leftCharacterDirection = originPlotClip.m_leftCharacterDirection;

        // 右侧角色朝向
        m_rightCharacterDirection = originPlotClip.m_rightCharacterDirection;

        // 左侧角色1素材名
        m_leftCharacter1FileName = originPlotClip.m_leftCharacter1FileName;

        // 右侧角色1素材名
        m_rightCharacter1FileName = originPlotClip.m_rightCharacter1FileName;

        // 左侧角色1朝向
        m_leftCharacter1Direction = originPlotClip.m_leftCharacter1Direction;

        // 右侧角色1朝向
        m_rightCharacter1Direction = originPlotClip.m_rightCharacter1Direction;

        // 背景图
        m_backGroundFileName = originPlotClip.m_backGroundFileName;

        // 播放音效
        m_playSoundFileName = originPlotClip.m_playSoundFileName;

        // 播放背景音
        m_playMusicFileName = originPlotClip.m_playMusicFileName;

        // 动画
        m_bottomFrameAniType = originPlotClip.m_bottomFrameAniType;
        m_leftCharacterAniType = originPlotClip.m_leftCharacterAniType;
        m_rightCharacterAniType = originPlotClip.m_rightCharacterAniType;
        m_leftCharacter1AniType = originPlotClip.m_leftCharacter1AniType;
        m_rightCharacter1AniType = originPlotClip.m_rightCharacter1AniType;

        // 角色表情
        m_leftCharacterEmotion = originPlotClip.m_leftCharacterEmotion;
        m_rightCharacterEmotion = originPlotClip.m_rightCharacterEmotion;
        m_leftCharacter1Emotion = originPlotClip.m_leftCharacter1Emotion;
        m_rightCharacter1Emotion = originPlotClip.m_rightCharacter1Emotion;

        // 停止背景音乐
        m_stopMusic = originPlotClip.m_stopMusic;

        // 角色的深度
        m_leftCharacterDepth = originPlotClip.m_leftCharacterDepth;
        m_leftCharacter1Depth = originPlotClip.m_leftCharacter1Depth;
        m_rightCharacterDepth = originPlotClip.m_rightCharacterDepth;
        m_rightCharacter1Depth = originPlotClip.m_rightCharacter1Depth;

        // 角色有新角色
        m_leftCharacterReset = originPlotClip.m_leftCharacterReset;
        m_rightCharacterReset = originPlotClip.m_rightCharacterReset;
        m_leftCharacter1Reset = originPlotClip.m_leftCharacter1Reset;
        m_rightCharacter1Reset = originPlotClip.m_rightCharacter1Reset;

        m_tutorialID = originPlotClip.m_tutorialID;
    }

    /// <summary>
    /// 对话框的头像
    /// </summary>
    [XmlElement("BottomPortraitFileName")]
    public string m_bottomPortraitFileName = string.Empty;

    /// <summary>
    /// 对话框中的角色名字
    /// </summary>
    [XmlElement("BottomNameStringID")]
    public string m_bottomNameStringID = string.Empty;

    /// <summary>
    /// 对话框透明度
    /// </summary>
    [XmlElement("BottomFrameAlpha")]
    public float m_bottomFrameAlpha = 1f;

    // ----------------------------- 左侧角色 --------------------------
    /// <summary>
    /// 左侧角色名
    /// </summary>
    [XmlElement("LeftCharacterFileName")]
    public string m_leftCharacterFileName = string.Empty;

    /// <summary>
    /// 左侧角色表情
    /// </summary>
    [XmlElement("LCEM")]
    public string m_leftCharacterEmotion = "Empty";

    /// <summary>
    /// 左侧角色朝向
    /// </summary>
    [XmlElement("LeftCharacterDirection")]
    public SpriteDirection m_leftCharacterDirection = SpriteDirection.Right;

    // ----------------------------- 右侧角色 --------------------------
    /// <summary>
    /// 右侧角色名
    /// </summary>
    [XmlElement("RightCharacterFileName")]
    public string m_rightCharacterFileName = string.Empty;

    /// <summary>
    /// 右侧角色表情
    /// </summary>
    [XmlElement("RCEM")]
    public string m_rightCharacterEmotion = "Empty";

    /// <summary>
    /// 右侧角色朝向
    /// </summary>
    [XmlElement("RightCharacterDirection")]
    public SpriteDirection m_rightCharacterDirection;

    // ----------------------------- 左侧角色1 --------------------------
    /// <summary>
    /// 左侧角色1素材名
    /// </summary>
    [XmlElement("LeftCharacter1FileName")]
    public string m_leftCharacter1FileName = string.Empty;

    /// <summary>
    /// 左侧角色1表情
    /// </summary>
    [XmlElement("LC1EM")]
    public string m_leftCharacter1Emotion = "Empty";

    /// <summary>
    /// 左侧角色1朝向
    /// </summary>
    [XmlElement("LeftCharacter1Direction")]
    public SpriteDirection m_leftCharacter1Direction = SpriteDirection.Right;

    // ----------------------------- 右侧角色1 --------------------------
    /// <summary>
    /// 右侧角色1素材名
    /// </summary>
    [XmlElement("RightCharacter1FileName")]
    public string m_rightCharacter1FileName = string.Empty;

    /// <summary>
    /// 右侧角色1表情
    /// </summary>
    [XmlElement("RC1EM")]
    public string m_rightCharacter1Emotion = "Empty";

    /// <summary>
    /// 右侧角色1朝向
    /// </summary>
    [XmlElement("RightCharacter1Direction")]
    public SpriteDirection m_rightCharacter1Direction;

    /// <summary>
    /// 背景图
    /// </summary>
    [XmlElement("BackGroundFileName")]
    public string m_backGroundFileName = string.Empty;

    /// <summary>
    /// 播放音效
    /// </summary>
    [XmlElement("PlaySoundFileName")]
    public string m_playSoundFileName = string.Empty;

    /// <summary>
    /// 播放背景音
    /// </summary>
    [XmlElement("PlayMusicFileName")]
    public string m_playMusicFileName = string.Empty;

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    [XmlElement("StopMusic")]
    public bool m_stopMusic;

    /// <summary>
    /// 左侧角色的深度
    /// </summary>
    [XmlElement("LeftCharacterDepth")]
    public RootDepth m_leftCharacterDepth = RootDepth.Far;

    /// <summary>
    /// 左侧角色1的深度
    /// </summary>
    [XmlElement("LeftCharacter1Depth")]
    public RootDepth m_leftCharacter1Depth = RootDepth.Nearest;

    /// <summary>
    /// 右侧角色的深度
    /// </summary>
    [XmlElement("RightCharacterDepth")]
    public RootDepth m_rightCharacterDepth = RootDepth.Farest;

    /// <summary>
    /// 右侧角色1的深度
    /// </summary>
    [XmlElement("RightCharacter1Depth")]
    public RootDepth m_rightCharacter1Depth = RootDepth.Near;

    /// <summary>
    /// 左角色有新角色
    /// </summary>
    [XmlElement("LeftCharacterReset")]
    public bool m_leftCharacterReset = false;

    /// <summary>
    /// 右角色是否播新角色
    /// </summary>
    [XmlElement("RightCharacterReset")]
    public bool m_rightCharacterReset;

    /// <summary>
    /// 左侧角色1有新角色
    /// </summary>
    [XmlElement("LeftCharacter1Reset")]
    public bool m_leftCharacter1Reset = false;

    /// <summary>
    /// 右侧角色1有新角色
    /// </summary>
    [XmlElement("RightCharacter1Reset")]
    public bool m_rightCharacter1Reset;

    // ----------------------------- 动画播放 --------------------------
    /// <summary>
    /// 底部文字框动画
    /// </summary>
    [XmlElement("BottomFrameAniType")]
    public PlotTextFrameAni m_bottomFrameAniType = PlotTextFrameAni.None;

    /// <summary>
    /// 左角色动画
    /// </summary>
    [XmlElement("LeftCharacterAniType")]
    public PlotAniType m_leftCharacterAniType = PlotAniType.None;

    /// <summary>
    /// 右角色动画
    /// </summary>
    [XmlElement("RightCharacterAniType")]
    public PlotAniType m_rightCharacterAniType = PlotAniType.None;

    /// <summary>
    /// 左角色1动画
    /// </summary>
    [XmlElement("LeftCharacter1AniType")]
    public PlotAniType m_leftCharacter1AniType = PlotAniType.None;

    /// <summary>
    /// 右角色1动画
    /// </summary>
    [XmlElement("RightCharacter1AniType")]
    public PlotAniType m_rightCharacter1AniType = PlotAniType.None;
    
    /// <summary>
    /// Serialized as TutorialID and empty by default; the copy constructor carries it over with the
    /// display fields.
    /// </summary>
    [XmlElement("TutorialID")]
    public string m_tutorialID = string.Empty;


    /// <summary>
    /// Left is the first member and so the value of any direction field with no initializer: the
    /// right and right1 slots default to Left, while the left and left1 slots are initialized to
    /// Right.
    /// </summary>
    public enum SpriteDirection
    {
        Left,
        Right
    }

    /// <summary>
    /// XmlSerializer writes enum fields by member name, so renaming a member of this or the other
    /// nested enums stops XML that names the old member from deserializing.
    /// </summary>
    public enum PlotAniType
    {
        /// <summary>
        /// Default for all four character animation fields.
        /// </summary>
        None,
        VerticalShake,
        HorizontalShake,
        FadeIn,
        FadeOut,
        ShiftLeft,
        ShiftRight,
        ShiftFromLeft,
        ShiftFromRight,
    }

    /// <summary>
    /// 对话框动画
    /// </summary>
    public enum PlotTextFrameAni
    {
        /// <summary>
        /// Default for m_bottomFrameAniType.
        /// </summary>
        None,
        Shake
    }
    
    /// <summary>
    /// Each member has an explicit negative value, and the clip defaults give the four character
    /// slots four different members. Since the XML stores the member name, changing these numbers
    /// does not alter saved data, but it does change the value code gets when it casts a depth
    /// field to int.
    /// </summary>
    public enum RootDepth
    {
        Farest = -5,
        Far = -6,
        Near = -7,
        Nearest = -8,
    }
}
