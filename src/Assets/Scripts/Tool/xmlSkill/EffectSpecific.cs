/*
 * Holds the particle and sound strings, deserialized under the root element ESP, for each status
 * effect, and some effects carry extra hitted entries. Any element missing from the XML leaves its
 * field as an empty string, so callers must allow for empty values on any effect.
 */
using System.Xml.Serialization;

[XmlRootAttribute("ESP")]
public class EffectSpecific {
	[XmlElementAttribute("eff_inv_p")]
	public string invulnerableParticle = string.Empty;
	[XmlElementAttribute("eff_inv_s")]
	public string invulnerableSound = string.Empty;
	/// <summary>
	/// The _hs element fills a separate hitted sound that sits beside eff_inv_s rather than
	/// replacing it.
	/// </summary>
	[XmlElementAttribute("eff_inv_hs")]
	public string invulnerableHittedSound = string.Empty;
	
	[XmlElementAttribute("eff_tau_p")]
	public string tauntedParticle = string.Empty;
	[XmlElementAttribute("eff_tau_s")]
	public string tauntedSound = string.Empty;
	
	[XmlElementAttribute("eff_stu_p")]
	public string stunnedParticle = string.Empty;
	
	[XmlElementAttribute("eff_web_p")]
	public string webParticle = string.Empty;
	
	[XmlElementAttribute("eff_fear_p")]
	public string fearParticle = string.Empty;
	[XmlElementAttribute("eff_fear_s")]
	public string fearSound = string.Empty;
	
	/// <summary>
	/// The field name is spelled forzenParticle, but the XML element is eff_frozen_p. The element
	/// name comes from the attribute, so renaming the field leaves the XML format unchanged.
	/// </summary>
	[XmlElementAttribute("eff_frozen_p")]
	public string forzenParticle = string.Empty;
	
	[XmlElementAttribute("eff_fireSoul_p")]
	public string fireSoulParticle = string.Empty;
	
	[XmlElementAttribute("eff_poison_p")]
	public string poisonParticle = string.Empty;
	[XmlElementAttribute("eff_poison_s")]
	public string poisonSound = string.Empty;
	
	[XmlElementAttribute("eff_defence_p")]
	public string defenceParticle = string.Empty;
	
	[XmlElementAttribute("eff_lowerAtk_p")]
	public string lowerAtkParticle = string.Empty;
	[XmlElementAttribute("eff_lowerAtk_s")]
	public string lowerAtkSound = string.Empty;
	
	[XmlElementAttribute("eff_seal_p")]
	public string sealParticle = string.Empty;
	[XmlElementAttribute("eff_seal_s")]
	public string sealSound = string.Empty;
	
	/// <summary>
	/// When this class is serialized, XmlSerializer writes elements in field order, so here the
	/// sound element comes before the particle, unlike the earlier effects.
	/// </summary>
	[XmlElementAttribute("eff_regenerate_s")]
	public string regenerateSound = string.Empty;
	[XmlElementAttribute("eff_regenerate_p")]
	public string regenerateParticle = string.Empty;
	
	[XmlElementAttribute("eff_wisdom_s")]
	public string wisdomSound = string.Empty;
	[XmlElementAttribute("eff_wisdom_p")]
	public string wisdomParticle = string.Empty;
	
	[XmlElementAttribute("eff_weaken_s")]
	public string weakenSound = string.Empty;
	[XmlElementAttribute("eff_weaken_p")]
	public string weakenParticle = string.Empty;
	
	[XmlElementAttribute("eff_cursed_s")]
	public string cursedSound = string.Empty;
	[XmlElementAttribute("eff_cursed_p")]
	public string cursedParticle = string.Empty;
	
	[XmlElementAttribute("eff_might_s")]
	public string mightSound = string.Empty;
	[XmlElementAttribute("eff_might_p")]
	public string mightParticle = string.Empty;
	
	[XmlElementAttribute("eff_quicken_s")]
	public string quickenSound = string.Empty;
	[XmlElementAttribute("eff_quicken_p")]
	public string quickenParticle = string.Empty;
	
	[XmlElementAttribute("eff_berserk_s")]
	public string berserkSound = string.Empty;
	[XmlElementAttribute("eff_berserk_p")]
	public string berserkParticle = string.Empty;
	
	[XmlElementAttribute("eff_feedback_s")]
	public string feedbackSound = string.Empty;
	/// <summary>
	/// Feedback has three entries: a sound, a hitted sound and a particle.
	/// </summary>
	[XmlElementAttribute("eff_feedback_hs")]
	public string feedbackHittedSound = string.Empty;
	[XmlElementAttribute("eff_feedback_p")]
	public string feedbackParticle = string.Empty;
	
	[XmlElementAttribute("eff_suddenDeath_p")]
	public string suddenDeathParticle = string.Empty;
	/// <summary>
	/// suddenDeath is the only effect that has a hitted particle (_hp) as well as a hitted sound
	/// (_hs).
	/// </summary>
	[XmlElementAttribute("eff_suddenDeath_hp")]
	public string suddenDeathHittedParticle = string.Empty;
	[XmlElementAttribute("eff_suddenDeath_s")]
	public string suddenDeathSound = string.Empty;
	[XmlElementAttribute("eff_suddenDeath_hs")]
	public string suddenDeathHittedSound = string.Empty;
}
