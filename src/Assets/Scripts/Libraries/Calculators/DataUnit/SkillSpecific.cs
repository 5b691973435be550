/*
 * Holds per-skill tuning numbers and particle and sound names as public fields that XmlSerializer
 * reads from and writes to an XML document rooted at SSC. Each numeric setting is a seven-entry
 * array written as repeated child items, and each asset reference is a single string that defaults
 * to empty. Field initializers supply the defaults, and deserializing replaces only the fields
 * whose elements appear, so a partial file keeps the built-in values for everything it leaves out.
 * An element name is its field's code with the 009 removed: field s00900101_atkMultiply maps to
 * element s00101_am.
 */
using System.Xml.Serialization;

/// <summary>
/// Deserializing with this type needs the document's root element to be named SSC; XmlSerializer
/// throws InvalidOperationException if the root has another name. Serializing writes SSC as the
/// root.
/// </summary>
[XmlRoot("SSC")] 
public class SkillSpecific
{
	/// <summary>
	/// XmlArray plus XmlArrayItem gives the form
	/// &lt;s00101_am&gt;&lt;v&gt;1.2&lt;/v&gt;…&lt;/s00101_am&gt;. On read, XmlSerializer builds a
	/// new array from the v items found, so the length comes from the file and is seven only if the
	/// file lists seven items or omits the element.
	/// </summary>
	[XmlArray("s00101_am"), XmlArrayItem("v", typeof(float))]
	public float[] s00900101_atkMultiply = new float[7] { 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f };
	/// <summary>
	/// Strings default to string.Empty rather than null. If the element is absent, the field stays
	/// empty, and an empty element such as &lt;s00101_hp/&gt; also reads back as empty.
	/// </summary>
	[XmlElement("s00101_hp")]
	public string s00900101_hitParticle = string.Empty;
	[XmlElement("s00101_hs")]
	public string s00900101_hitSound = string.Empty;

	/// <summary>
	/// The same group of suffixes repeats for each code: am for attack multiplier arrays, sp, hp
	/// and hs for start particle, hit particle and hit sound, and et for effect time. The field
	/// names after the code match these suffixes.
	/// </summary>
	[XmlArray("s00102_am"), XmlArrayItem("v", typeof(float))]
	public float[] s00900102_atkMultiply = new float[7] { 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f };
	[XmlElement("s00102_sp")]
	public string s00900102_startParticle = string.Empty;
	[XmlElement("s00102_hp")]
	public string s00900102_hitParticle = string.Empty;
	[XmlElement("s00102_hs")]
	public string s00900102_hitSound = string.Empty;

	[XmlArray("s00201_am"), XmlArrayItem("v", typeof(float))]
	public float[] s00900201_atkMultiply = new float[7] { 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f };
	[XmlElement("s00201_hp")]
	public string s00900201_hitParticle = string.Empty;
	[XmlElement("s00201_hs")]
	public string s00900201_hitSound = string.Empty;
	/// <summary>
	/// Effect-time arrays are float even though the defaults are written as whole numbers; the
	/// literal 5 is stored as 5.0f and written to XML as 5.
	/// </summary>
	[XmlArray("s00201_et"), XmlArrayItem("v", typeof(float))]
	public float[] s00900201_effectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };
	[XmlArray("s00202_et"), XmlArrayItem("v", typeof(float))]
	public float[] s00900202_effectTime = new float[7] { 6, 6, 6, 6, 6, 6, 6 };
	
	/// <summary>
	/// When serializing, elements are written in field declaration order, so s00301_ap, hp and hs
	/// come before s00301_am in the output even though other groups put am first.
	/// </summary>
	[XmlElement("s00301_ap")]
	public string s00900301_activeParticle = string.Empty;
	[XmlElement("s00301_hp")]
	public string s00900301_hitParticle = string.Empty;
	[XmlElement("s00301_hs")]
	public string s00900301_hitSound = string.Empty;
	[XmlArray("s00301_am"), XmlArrayItem("v", typeof(float))]
	public float[] s00900301_atkMultiply = new float[7] { 3, 4, 5, 5, 5, 5, 5 };
	[XmlElement("s00302_pn")]
	public string s00900302_projectileName = string.Empty;
	[XmlElement("s00302_hs")]
	public string s00900302_hitSound = string.Empty;
	[XmlArray("s00302_am"), XmlArrayItem("v", typeof(float))]
	public float[] s00900302_atkMultiply = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
	[XmlArray("s00302_et"), XmlArrayItem("v", typeof(float))]
	public float[] s00900302_effectTime = new float[7] { 9, 9, 9, 9, 9, 9, 9 };

	/// <summary>
	/// Items are typed int, so each v must hold an integer. A value such as 20.5 makes XmlConvert
	/// fail, and XmlSerializer then throws InvalidOperationException for the whole document.
	/// </summary>
	[XmlArray("s00401_ra"), XmlArrayItem("v", typeof(int))]
	public int[] s00900401_restoreAmount = new int[7] { 20, 20, 20, 20, 20, 20, 20 };
	[XmlElement("s00401_hp")]
	public string s00900401_hitParticle = string.Empty;
	[XmlElement("s00401_hs")]
	public string s00900401_hitSound = string.Empty;
	[XmlArray("s00402_hr"), XmlArrayItem("v", typeof(float))]
	public float[] s00900402_healRate = new float[7] { 3, 3, 3, 3, 3, 3, 3 };
	[XmlElement("s00402_hp")]
	public string s00900402_hitParticle = string.Empty;
	[XmlElement("s00402_hs")]
	public string s00900402_hitSound = string.Empty;

	[XmlElement("s00501_hp")]
	public string s00900501_hitParticle = string.Empty;
	/// <summary>
	/// Right-side and left-side particles are separate strings with their own elements, aer and
	/// ael. Each one can be set or left empty on its own.
	/// </summary>
	[XmlElement("s00501_aer")]
	public string s00900501_activeParticleR = string.Empty;
	[XmlElement("s00501_ael")]
	public string s00900501_activeParticleL = string.Empty;
	[XmlElement("s00501_hs")]
	public string s00900501_hitSound = string.Empty;
	/// <summary>
	/// Range is one float rather than a seven-slot array, so the default 120 is the same whatever
	/// slot the array settings are read at. The XML holds it as a single element, not as v items.
	/// </summary>
	[XmlElement("s00501_rng")]
	public float s00900501_range = 120;
	[XmlArray("s00501_am"), XmlArrayItem("v", typeof(float))]
	public float[] s00900501_atkMultiply = new float[7] { 1, 1, 1, 1, 1, 1, 1 };

	[XmlArray("s00502_et"), XmlArrayItem("v", typeof(float))]
	public float[] s00900502_effectTime = new float[7] { 3, 3, 3, 3, 3, 3, 3 };
	[XmlElement("s00502_ap")]
	public string s00900502_activeParticle = string.Empty;
	[XmlElement("s00502_hp")]
	public string s00900502_hitParticle = string.Empty;
	[XmlElement("s00502_hs")]
	public string s00900502_hitSound = string.Empty;
	[XmlElement("s00502_ss")]
	public string s00900502_slashSound = string.Empty;
	[XmlArray("s00502_am"), XmlArrayItem("v", typeof(float))]
	public float[] s00900502_atkMultiply = new float[7] { 1, 1, 1, 1, 1, 1, 1 };

	[XmlElement("s00601_ap")]
	public string s00900601_activeParticle = string.Empty;
	[XmlElement("s00601_hp")]
	public string s00900601_hitParticle = string.Empty;
	[XmlArray("s00601_tet"), XmlArrayItem("v", typeof(float))]
	public float[] s00900601_tauntEffectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };
	[XmlArray("s00601_det"), XmlArrayItem("v", typeof(float))]
	public float[] s00900601_defenceEffectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };
	[XmlArray("s00601_dr"), XmlArrayItem("v", typeof(float))]
	public float[] s00900601_defenceRate = new float[7] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };
	/// <summary>
	/// The element suffix is hs, but the value is stored in the activeSound field. XML data for
	/// this field must therefore be written under s00601_hs.
	/// </summary>
	[XmlElement("s00601_hs")]
	public string s00900601_activeSound = string.Empty;

	[XmlArray("s00602_am"), XmlArrayItem("v", typeof(float))]
	public float[] s00900602_atkMultiply = new float[7] { 1, 1, 1, 1, 1, 1, 1 };
	[XmlArray("s00602_alr"), XmlArrayItem("v", typeof(float))]
	public float[] s00900602_atkLowerRate = new float[7] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };
	[XmlArray("s00602_et"), XmlArrayItem("v", typeof(float))]
	public float[] s00900602_effectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };
	/// <summary>
	/// This single float range defaults to 160, compared with 120 for s00501, and it is shared by
	/// every slot of the s00602 arrays.
	/// </summary>
	[XmlElement("s00602_rng")]
	public float s00900602_range = 160;
	[XmlElement("s00602_as")]
	public string s00900602_activeSound = string.Empty;
	[XmlElement("s00602_hs")]
	public string s00900602_hitSound = string.Empty;
	[XmlElement("s00602_ap")]
	public string s00900602_activeParticle = string.Empty;

	[XmlArray("s00701_am"), XmlArrayItem("v", typeof(float))]
	public float[] s00900701_atkMultiply = new float[7] { 1, 1, 1, 1, 1, 1, 1 };
	[XmlArray("s00701_et"), XmlArrayItem("v", typeof(float))]
	public float[] s00900701_webEffectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };
	/// <summary>
	/// Taunt time rises from 4 at slot 0 to 5 at slot 1 and stays at 6 from slot 2 onward. The web
	/// effect time above is a flat 5.
	/// </summary>
	[XmlArray("s00701_tet"), XmlArrayItem("v", typeof(float))]
	public float[] s00900701_tauntEffectTime = new float[7] { 4, 5, 6, 6, 6, 6, 6 };
	[XmlElement("s00701_hs")]
	public string s00900701_hitSound = string.Empty;
	[XmlArray("s00702_et"), XmlArrayItem("v", typeof(float))]
	public float[] s00900702_effectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };

	[XmlElement("s00801_ap")]
	public string s00900801_activeParticle = string.Empty;
	[XmlArray("s00801_et"), XmlArrayItem("v", typeof(float))]
	public float[] s00900801_effectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };
	[XmlArray("s00801_rr"), XmlArrayItem("v", typeof(float))]
	public float[] s00900801_restoreRate = new float[7] { 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f };
	[XmlElement("s00802_hp")]
	public string s00900802_hitParticle = string.Empty;
	[XmlElement("s00802_ap")]
	public string s00900802_activeParticle = string.Empty;
	[XmlElement("s00802_hs")]
	public string s00900802_hitSound = string.Empty;
	/// <summary>
	/// Here the two attributes are placed on separate lines. The meaning is the same as the
	/// combined form used earlier: an s00802_hr wrapper element holding float v items.
	/// </summary>
	[XmlArray("s00802_hr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00900802_healRate = new float[7] { 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f };

	[XmlArray("s00901_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00900901_atkMultiply = new float[7] { 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f, 1.6f };
	/// <summary>
	/// The interrupt variant has its own multiplier, which defaults to 2.1 against 1.6 for the
	/// normal one. Its hit particle and hit sound are also separate strings, under the hpi and hsi
	/// elements.
	/// </summary>
	[XmlArray("s00901_ami")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00900901_atkMultiplyInterrupt = new float[7] { 2.1f, 2.1f, 2.1f, 2.1f, 2.1f, 2.1f, 2.1f };
	[XmlElement("s00901_hp")]
	public string s00900901_hitParticle = string.Empty;
	[XmlElement("s00901_hpi")]
	public string s00900901_hitParticleInterrupt = string.Empty;
	[XmlElement("s00901_hs")]
	public string s00900901_hitSound = string.Empty;
	[XmlElement("s00901_hsi")]
	public string s00900901_hitSoundInterrupt = string.Empty;
	[XmlElement("s00901_sp")]
	public string s00900901_startParticle = string.Empty;
	[XmlElement("s00901_ep")]
	public string s00900901_endParticle = string.Empty;
	[XmlArray("s00902_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00900902_atkMultiply = new float[7] { 1, 1, 1, 1, 1, 1, 1 };
	/// <summary>
	/// The element suffix is hp, but the value goes into activeParticle. No field in this class
	/// maps to an s00902 hit particle.
	/// </summary>
	[XmlElement("s00902_hp")]
	public string s00900902_activeParticle = string.Empty;
	[XmlElement("s00902_as")]
	public string s00900902_activeSound = string.Empty;
	[XmlElement("s00902_hs")]
	public string s00900902_hitSound = string.Empty;
	[XmlArray("s00902_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00900902_effectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };
	/// <summary>
	/// This rate grows by 0.03 per slot: slot 0 is 0.12, slot 3 is 0.21 and slot 6 is 0.3. Because
	/// these are float literals, each stored value is the nearest float and may not be the exact
	/// decimal.
	/// </summary>
	[XmlArray("s00902_er")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00900902_effectRate = new float[7] { 0.12f, 0.15f, 0.18f, 0.21f, 0.24f, 0.27f, 0.3f };

	[XmlElement("s01001_sp")]
	public string s00901001_startParticle = string.Empty;
	[XmlElement("s01001_hs")]
	public string s00901001_hitSound = string.Empty;
	[XmlElement("s01001_hp")]
	public string s00901001_hitParticle = string.Empty;
	[XmlArray("s01001_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00901001_atkMultiply = new float[7] { 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f };
	[XmlElement("s01002_hs")]
	public string s00901002_hitSound = string.Empty;
	[XmlArray("s01002_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00901002_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	/// <summary>
	/// The msur and asrr elements hold two separate rate arrays that both default to 0.5 in every
	/// slot. Each array can be overridden without touching the other.
	/// </summary>
	[XmlArray("s01002_msur")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00901002_movSpdUpRate = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
	[XmlArray("s01002_asrr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00901002_aSpdUpRate = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };

	[XmlArray("s01101_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00901101_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	[XmlArray("s01102_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00901102_effectTime = new float[7] { 6, 6, 6, 6, 6, 6, 6 };
	/// <summary>
	/// The am suffix, used elsewhere for attack multipliers, is mapped here to the healRate field.
	/// The same mapping appears for s52201_am and s70402_am.
	/// </summary>
	[XmlArray("s01102_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00901102_healRate = new float[7] { 0.8f, 0.8f, 0.8f, 0.8f, 0.8f, 0.8f, 0.8f };

	[XmlElement("s01201_sp")]
	public string s00901201_startParticle = string.Empty;
	[XmlElement("s01201_hp")]
	public string s00901201_hitParticle = string.Empty;
	[XmlElement("s01201_fp")]
	public string s00901201_finishParticle = string.Empty;
	[XmlArray("s01201_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00901201_atkMultiply = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
	[XmlElement("s01201_hs")]
	public string s00901201_hitSound = string.Empty;
	[XmlElement("s01201_fs")]
	public string s00901201_finishSound = string.Empty;
	[XmlElement("s01202_sp")]
	public string s00901202_startParticle = string.Empty;
	[XmlElement("s01202_ap")]
	public string s00901202_activeParticle = string.Empty;
	[XmlArray("s01202_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00901202_atkMultiply = new float[7] { 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f };
	[XmlElement("s01202_hs")]
	public string s00901202_hitSound = string.Empty;

	/// <summary>
	/// Codes starting with 5 follow the same mapping rule: element s50101 corresponds to field
	/// s00950101, which is s009 followed by the five digits of the element code.
	/// </summary>
	[XmlArray("s50101_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950101_atkMultiply = new float[7] { 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f };
	[XmlElement("s50101_hp")]
	public string s00950101_hitParticle = string.Empty;
	[XmlElement("s50101_hs")]
	public string s00950101_hitSound = string.Empty;

	[XmlArray("s50201_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950201_atkMultiply = new float[7] { 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f };
	[XmlElement("s50201_hp")]
	public string s00950201_hitParticle = string.Empty;
	[XmlElement("s50201_hs")]
	public string s00950201_hitSound = string.Empty;

	[XmlArray("s50301_am")]
	[XmlArrayItem("v", typeof(float))] 
	public float[] s00950301_atkMultiply = new float[7] { 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f };
	[XmlArray("s50301_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950301_effectTime = new float[7] { 2, 2, 2, 2, 2, 2, 2 };
	[XmlElement("s50301_hp")]
	public string s00950301_hitParticle = string.Empty;
	[XmlElement("s50301_hs")]
	public string s00950301_hitSound = string.Empty;

	[XmlArray("s50401_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950401_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	/// <summary>
	/// The rr element feeds the upRate field. The s50801 and s50901 groups reuse rr for reduceRate
	/// fields.
	/// </summary>
	[XmlArray("s50401_rr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950401_upRate = new float[7] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };

	[XmlArray("s50601_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950601_atkMultiply = new float[7] { 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f };
	[XmlElement("s50601_hp")]
	public string s00950601_hitParticle = string.Empty;
	[XmlElement("s50601_hs")]
	public string s00950601_hitSound = string.Empty;

	[XmlArray("s50801_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950801_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	[XmlArray("s50801_rr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950801_reduceRate = new float[7] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };

	[XmlArray("s50901_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950901_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	[XmlArray("s50901_rr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00950901_reduceRate = new float[7] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };

	/// <summary>
	/// The burn amount is a whole-number int array, while s51101 and s70502 use float arrays named
	/// burnRate. The XML values for this one must therefore be integers.
	/// </summary>
	[XmlArray("s51001_br")]
	[XmlArrayItem("v", typeof(int))]
	public int[] s00951001_burnAmount = new int[7] { 30, 30, 30, 30, 30, 30, 30 };
	[XmlElement("s51001_hp")]
	public string s00951001_hitParticle = string.Empty;
	[XmlElement("s51001_hs")]
	public string s00951001_hitSound = string.Empty;

	[XmlArray("s51101_br")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00951101_burnRate = new float[7] { 3, 3, 3, 3, 3, 3, 3 };
	[XmlElement("s51101_hp")]
	public string s00951101_hitParticle = string.Empty;
	[XmlElement("s51101_hs")]
	public string s00951101_hitSound = string.Empty;

	[XmlElement("s51401_hp")]
	public string s00951401_hitParticle = string.Empty;
	[XmlElement("s51401_hs")]
	public string s00951401_hitSound = string.Empty;
	[XmlArray("s51401_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00951401_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	[XmlArray("s51401_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00951401_atkMultiply = new float[7] { 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f };

	[XmlArray("s51701_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00951701_effectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };

	[XmlArray("s51801_hr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00951801_healRate = new float[7] { 4, 4, 4, 4, 4, 4, 4 };
	[XmlElement("s51801_hp")]
	public string s00951801_hitParticle = string.Empty;
	[XmlElement("s51801_hs")]
	public string s00951801_hitSound = string.Empty;

	[XmlElement("s51901_hp")]
	public string s00951901_hitParticle = string.Empty;
	[XmlElement("s51901_hs")]
	public string s00951901_hitSound = string.Empty;
	[XmlArray("s51901_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00951901_effectTime = new float[7] { 2, 2, 2, 2, 2, 2, 2 };

	[XmlArray("s52101_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00952101_effectTime = new float[7] { 6, 6, 6, 6, 6, 6, 6 };

	[XmlArray("s52201_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00952201_effectTime = new float[7] { 6, 6, 6, 6, 6, 6, 6 };
	/// <summary>
	/// The default heal rate of 0.8 over 6 seconds matches the s01102 and s70402 pairs, but each
	/// group has its own fields and elements and is overridden on its own.
	/// </summary>
	[XmlArray("s52201_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00952201_healRate = new float[7] { 0.8f, 0.8f, 0.8f, 0.8f, 0.8f, 0.8f, 0.8f };

	[XmlArray("s60101_msur")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960101_movSpdUpRate = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
	/// <summary>
	/// The element asdr feeds aSpdReduceRate. This group also has movement and attack up-rates, all
	/// 0.5 by default, but no effect-time array of its own.
	/// </summary>
	[XmlArray("s60101_asdr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960101_aSpdReduceRate = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
	[XmlArray("s60101_aur")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960101_atkUpRate = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };

	[XmlArray("s60201_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960201_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	[XmlArray("s60201_msur")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960201_movSpdUpRate = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };

	[XmlElement("s60202_hp")]
	public string s00960202_hitParticle = string.Empty;
	[XmlElement("s60202_hs")]
	public string s00960202_hitSound = string.Empty;
	[XmlArray("s60202_hr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960202_healRate = new float[7] { 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f };

	[XmlElement("s60301_sp")]
	public string s00960301_startParticle = string.Empty;
	[XmlElement("s60301_ep")]
	public string s00960301_endParticle = string.Empty;
	[XmlArray("s60302_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960302_atkMultiply = new float[7] { 1, 1, 1, 1, 1, 1, 1 };
	/// <summary>
	/// Heal multiply grows by 0.5 per slot: slot 0 is 0.5, slot 3 is 2 and slot 6 is 3.5. The
	/// attack multiplier in the same group stays at 1.
	/// </summary>
	[XmlArray("s60302_hm")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960302_healMultiply = new float[7] { 0.5f, 1, 1.5f, 2, 2.5f, 3, 3.5f };
	[XmlElement("s60302_ap")]
	public string s00960302_activeParticle = string.Empty;
	[XmlElement("s60302_hp")]
	public string s00960302_hitParticle = string.Empty;
	[XmlElement("s60302_hs")]
	public string s00960302_hitSound = string.Empty;

	[XmlArray("s60401_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960401_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	[XmlArray("s60401_rr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00960401_upRate = new float[7] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };

	[XmlArray("s70101_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970101_atkMultiply = new float[7] { 1, 1, 1, 1, 1, 1, 1 };
	[XmlArray("s70101_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970101_webEffectTime = new float[7] { 2, 2, 2, 2, 2, 2, 2 };
	[XmlElement("s70101_hs")]
	public string s00970101_hitSound = string.Empty;
	[XmlArray("s70102_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970102_effectTime = new float[7] { 5, 5, 5, 5, 5, 5, 5 };
	[XmlElement("s70102_hs")]
	public string s00970102_hitSound = string.Empty;

	[XmlArray("s70201_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970201_atkMultiply = new float[7] { 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f };
	[XmlElement("s70201_hp")]
	public string s00970201_hitParticle = string.Empty;
	[XmlElement("s70201_hs")]
	public string s00970201_hitSound = string.Empty;

	[XmlArray("s70202_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970202_atkMultiply = new float[7] { 1, 1, 1, 1, 1, 1, 1 };
	/// <summary>
	/// As with s00902, the hp element fills activeParticle. The as and hs elements hold the active
	/// sound and the hit sound.
	/// </summary>
	[XmlElement("s70202_hp")]
	public string s00970202_activeParticle = string.Empty;
	[XmlElement("s70202_as")]
	public string s00970202_activeSound = string.Empty;
	[XmlElement("s70202_hs")]
	public string s00970202_hitSound = string.Empty;

	[XmlArray("s70301_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970301_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	[XmlArray("s70301_rr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970301_reduceRate = new float[7] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };

	[XmlArray("s70401_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970401_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };

	[XmlArray("s70402_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970402_effectTime = new float[7] { 6, 6, 6, 6, 6, 6, 6 };
	[XmlArray("s70402_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970402_healRate = new float[7] { 0.8f, 0.8f, 0.8f, 0.8f, 0.8f, 0.8f, 0.8f };

	/// <summary>
	/// No XmlArrayItem is given, so XmlSerializer names each item after the element type, int,
	/// instead of v. XML data for this array must use int items to be read.
	/// </summary>
	[XmlArray("s70403_lv")]
	public int[] s00970403_unitLevel = new int[7] { 0, 5, 10, 15, 20, 25, 30 };

	[XmlArray("s70501_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970501_atkMultiply = new float[7] { 1, 1, 1, 1, 1, 1, 1 };
	/// <summary>
	/// The hp element fills activeParticle here as well, and hs and as hold the hit sound and the
	/// active sound.
	/// </summary>
	[XmlElement("s70501_hp")]
	public string s00970501_activeParticle = string.Empty;
	[XmlElement("s70501_hs")]
	public string s00970501_hitSound = string.Empty;
	[XmlElement("s70501_as")]
	public string s00970501_activeSound = string.Empty;

	/// <summary>
	/// These float burn rates are independent of the int burn amounts in s51001. The default is 3
	/// in every slot.
	/// </summary>
	[XmlArray("s70502_br")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970502_burnRate = new float[7] { 3, 3, 3, 3, 3, 3, 3 };
	[XmlElement("s70502_hp")]
	public string s00970502_hitParticle = string.Empty;
	[XmlElement("s70502_hs")]
	public string s00970502_hitSound = string.Empty;

	[XmlArray("s70503_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970503_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	[XmlArray("s70503_rr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970503_reduceRate = new float[7] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };

	[XmlElement("s70601_sp")]
	public string s00970601_startParticle = string.Empty;
	[XmlElement("s70601_hs")]
	public string s00970601_hitSound = string.Empty;
	[XmlElement("s70601_hp")]
	public string s00970601_hitParticle = string.Empty;
	[XmlArray("s70601_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970601_atkMultiply = new float[7] { 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f };
	[XmlElement("s70602_hs")]
	public string s00970602_hitSound = string.Empty;
	[XmlArray("s70602_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970602_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 };
	[XmlArray("s70602_msur")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970602_movSpdUpRate = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
	[XmlArray("s70602_asrr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970602_aSpdUpRate = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };

	/// <summary>
	/// This level table also omits XmlArrayItem, so its items are written and read as int elements.
	/// It repeats the same 0 to 30 steps of 5 as s70403.
	/// </summary>
	[XmlArray("s70603_lv")]
	public int[] s00970603_unitLevel = new int[7] { 0, 5, 10, 15, 20, 25, 30 };

	[XmlElement("s70701_sp")]
	public string s00970701_startParticle = string.Empty;
	[XmlElement("s70701_hp")]
	public string s00970701_hitParticle = string.Empty;
	[XmlElement("s70701_fp")]
	public string s00970701_finishParticle = string.Empty;
	[XmlArray("s70701_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970701_atkMultiply = new float[7] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
	[XmlElement("s70701_hs")]
	public string s00970701_hitSound = string.Empty;
	[XmlElement("s70701_fs")]
	public string s00970701_finishSound = string.Empty;
	[XmlElement("s70702_sp")]
	public string s00970702_startParticle = string.Empty;
	[XmlElement("s70702_ap")]
	public string s00970702_activeParticle = string.Empty;
	[XmlArray("s70702_am")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970702_atkMultiply = new float[7] { 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f };
	[XmlElement("s70702_hs")]
	public string s00970702_hitSound = string.Empty;

	/// <summary>
	/// This is the third unit-level table with int items and the same defaults. Changing one of the
	/// three does not change the others.
	/// </summary>
	[XmlArray("s70703_lv")]
	public int[] s00970703_unitLevel = new int[7] { 0, 5, 10, 15, 20, 25, 30 };

	[XmlElement("s70801_sp")]
	public string s00970801_startParticle = string.Empty;
	[XmlElement("s70801_ap")]
	public string s00970801_activeParticle = string.Empty;
	[XmlElement("s70801_hp")]
	public string s00970801_hitParticle = string.Empty;
	/// <summary>
	/// The dr element feeds damagePercentRate, which defaults to 0.2 in every slot. It is the only
	/// numeric array in the s70801 group.
	/// </summary>
	[XmlArray("s70801_dr")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970801_damagePercentRate = new float[7] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };
	[XmlElement("s70801_hs")]
	public string s00970801_hitSound = string.Empty;
	/// <summary>
	/// The ks element holds a keep sound, kept separate from the hit sound above it. Both default
	/// to empty.
	/// </summary>
	[XmlElement("s70801_ks")]
	public string s00970801_keepSound = string.Empty;
	/// <summary>
	/// The effect time sits under the code s70803 and follows the same mapping, to field s00970803,
	/// with 10 in every slot.
	/// </summary>
	[XmlArray("s70803_et")]
	[XmlArrayItem("v", typeof(float))]
	public float[] s00970803_effectTime = new float[7] { 10, 10, 10, 10, 10, 10, 10 }; 
}
