/*
 * Each field holds a clip name. XML deserialization overwrites a field only when its element is
 * present, so a missing element leaves the default shown here. The element names match the field
 * names without the m_ prefix. In the scenes and camp UI shown, the fields are read from the
 * instance that Hermes.GetSoundSpecific() returns.
 */
using System.Xml.Serialization;

/// <summary>
/// Sound clip names (under ResourcePath.SoundPath) of the UI, camp and battle sounds.
/// </summary>
[XmlRootAttribute("SSP")]
public class SoundSpecific {
	// BGM
	[XmlElementAttribute("campDayBGM1")]
	public string m_campDayBGM1 = "campDayBGM1";
	/// <summary>
	/// The jukebox adds campDayBGM1 above and these three first, in this order, before any section
	/// music.
	/// </summary>
	[XmlElementAttribute("campDayBGM2")]
	public string m_campDayBGM2 = "campDayBGM2";
	[XmlElementAttribute("campNightBGM1")]
	public string m_campNightBGM1 = "campNightBGM1";
	[XmlElementAttribute("campNightBGM2")]
	public string m_campNightBGM2 = "campNightBGM2";

	// SE
	[XmlElementAttribute("WarnSE")]
	public string m_WarnSE = "warn";
	/// <summary>
	/// The element above is WarnSE with a capital W, unlike the other element names, and XML
	/// element names are case-sensitive, so the data file must match that case.
	/// </summary>
	[XmlElementAttribute("addCharacterFromFormationSE")]
	public string m_addCharacterFromFormationSE = "addCharacterFromFormation";
	[XmlElementAttribute("bossVictorySE")]
	public string m_bossVictorySE = "bossVictory";
	/// <summary>
	/// Played by the jukebox's previous and next buttons.
	/// </summary>
	[XmlElementAttribute("buttonPressSE")]
	public string m_buttonPressSE = "buttonPress";
	[XmlElementAttribute("castMinionSkillSE")]
	public string m_castMinionSkillSE = "castMinionSkill";
	[XmlElementAttribute("castSpellSE")]
	public string m_castSpellSE = "castSpell";
	[XmlElementAttribute("castTechSE")]
	public string m_castTechSE = "castTech";
	[XmlElementAttribute("cleansedSE")]
	public string m_cleansedSE = "cleansed";
	/// <summary>
	/// Played when the bulletin board and the jukebox close.
	/// </summary>
	[XmlElementAttribute("closeButtonPressSE")]
	public string m_closeButtonPressSE = "closeButtonPress";
	[XmlElementAttribute("closeTomeSE")]
	public string m_closeTomeSE = "closeTome";
	/// <summary>
	/// Played when the unit selector closes.
	/// </summary>
	[XmlElementAttribute("closeWindowSE")]
	public string m_closeWindowSE = "closeWindow";
	[XmlElementAttribute("dispelSE")]
	public string m_dispelSE = "dispel";
	[XmlElementAttribute("equipSE")]
	public string m_equipSE = "equip";
	[XmlElementAttribute("exitJumpSE")]
	public string m_exitJumpSE = "exitJump";
	[XmlElementAttribute("exoSE")]
	public string m_exoSE = "exo";
	[XmlElementAttribute("gridPressSE")]
	public string m_gridPressSE = "gridPress";
	[XmlElementAttribute("interruptSE")]
	public string m_interruptSE = "interrupt";
	[XmlElementAttribute("levelUpSE")]
	public string m_levelUpSE = "levelUp";
	[XmlElementAttribute("loadFinishSE")]
	public string m_loadFinishSE = "loadFinish";
	[XmlElementAttribute("loseSE")]
	public string m_loseSE = "lose";
	[XmlElementAttribute("numTickSE")]
	public string m_numTickSE = "numTick";
	/// <summary>
	/// Played as the jukebox scroll opens.
	/// </summary>
	[XmlElementAttribute("openScrollSE")]
	public string m_openScrollSE = "openScroll";
	[XmlElementAttribute("openTomeSE")]
	public string m_openTomeSE = "openTome";
	/// <summary>
	/// Played when the title scene opens the first-launch language dialog.
	/// </summary>
	[XmlElementAttribute("openWindowSE")]
	public string m_openWindowSE = "openWindow";
	[XmlElementAttribute("pauseSE")]
	public string m_pauseSE = "pause";
	[XmlElementAttribute("pickUpCoinSE")]
	public string m_pickUpCoinSE = "pickUpCoin";
	[XmlElementAttribute("pickUpEquipmentSE")]
	public string m_pickUpEquipmentSE = "pickUpEquipment";
	[XmlElementAttribute("pickUpExpSE")]
	public string m_pickUpExpSE = "pickUpExp";
	[XmlElementAttribute("purchaseSuccessSE")]
	public string m_purchaseSuccessSE = "purchaseSuccess";
	[XmlElementAttribute("removeCharacterFromFormationSE")]
	public string m_removeCharacterFromFormationSE = "removeCharacterFromFormation";
	[XmlElementAttribute("resumeSE")]
	public string m_resumeSE = "resume";
	[XmlElementAttribute("retreatSE")]
	public string m_retreatSE = "retreat";
	[XmlElementAttribute("slowMoSE")]
	public string m_slowMoSE = "slowMo";
	[XmlElementAttribute("startFightSE")]
	public string m_startFightSE = "startFight";
	[XmlElementAttribute("summonedSE")]
	public string m_summonedSE = "summoned";
	/// <summary>
	/// Played on bulletin board tab switches and when the unit selector's arrows change the shown
	/// character.
	/// </summary>
	[XmlElementAttribute("tabPressSE")]
	public string m_tabPressSE = "tabPress";
	[XmlElementAttribute("titleBoomSE")]
	public string m_titleBoomSE = "titleBoom";
	[XmlElementAttribute("upgradeSuccessSE")]
	public string m_upgradeSuccessSE = "upgradeSuccess";
	[XmlElementAttribute("victorySE")]
	public string m_victorySE = "victory";
}
