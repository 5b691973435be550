using System.Xml.Serialization;

/// <summary>
/// NPC data: what a camp NPC is drawn with and what happens when the player reaches it.
/// Its name is the NPC string "<ID>" and its lines are NPCLines_<ID>.
/// </summary>
[XmlRoot("NPCData")]
public class NPCData
{
    /// <summary>
    /// 与NPC交谈后打开的功能
    /// </summary>
    public enum ActType
    {
        /// <summary>
        /// None opens no function, so the NPC only talks. XmlSerializer writes enum names, so
        /// renaming a value breaks existing XML, while reordering does not.
        /// </summary>
        None,
        Merchant,
        Formation,
        BuddyCollection,
        Storage,
        BulletinBoard,
        Jukebox,
        SysConfig,
        EnterArena,
        SwitchAdvance,
        Debug,
        Enter0_2,
        Donate,
        Shop,
    }

    /// <summary>
    /// Has no default, so it stays null when the attribute is missing.
    /// </summary>
    [XmlAttribute("npcID", DataType = "string")]
    public string m_ID;

    /// <summary>
    /// 动画素材名 (ResourcePath.NPCAniSpritePath)
    /// </summary>
    [XmlElement("AniSprite")]
    public string m_aniSpriteName = string.Empty;

    /// <summary>
    /// 功能, None 时只说对话
    /// </summary>
    [XmlElement("Act")]
    public ActType m_actType = ActType.None;

    /// <summary>
    /// XmlSerializer needs this parameterless constructor.
    /// </summary>
    public NPCData() { }

    public NPCData(string ID) { m_ID = ID; }
}
