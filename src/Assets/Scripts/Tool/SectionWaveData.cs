/*
 * Describes one wave of a section for XmlSerializer, using short element names: its experience
 * reward, plot id, music, tutorial numbers and the list of mobs in the wave. From that list it can
 * report the mob count and a standard clear time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlTypeAttribute("WD")]
public class SectionWaveData
{
	/**************************************/
//	              Fields
	/**************************************/
	[XmlElementAttribute("EXP")]
	public int m_expReward = new int();
	[XmlElementAttribute("WPID")]
	public string m_wavePlotID = string.Empty;
	[XmlElementAttribute("WBGM")]
	public string m_waveBGM = string.Empty;
	/// <summary>
	/// -1 is the value kept when the XML leaves this element out, because XmlSerializer keeps the
	/// field initializer when an element is missing.
	/// </summary>
	[XmlElementAttribute("WTN")]
	public int m_waveTutoNum = -1;
	[XmlElementAttribute("WETN")]
	public int m_waveEndTutoNum = -1;
	[XmlArrayAttribute("ML")]
	[XmlArrayItemAttribute("MD",typeof(SectionMobData))]
	public List<SectionMobData> m_mobList = new List<SectionMobData>() ;
	
	/**************************************/
//	           Public Methods
	/**************************************/
	public int MobCount()
	{
		return m_mobList.Count;
	}
	
	/// <summary>
	/// Adds one constant per mob, chosen by the first character of its m_ID: "7" adds
	/// STD_CLEAR_TIME_BBOSS, "6" adds STD_CLEAR_TIME_MBOSS, and anything else adds
	/// STD_CLEAR_TIME_MOB. For example, IDs starting 7, 6 and 1 give BBOSS+MBOSS+MOB, and an empty
	/// list gives 0.
	/// </summary>
	public int StandardClearTime()
	{
		int clearTime = 0;
		
		foreach(SectionMobData data in m_mobList)
		{
			if(data.m_ID.StartsWith("7"))
			{
				clearTime += UnitDefine.STD_CLEAR_TIME_BBOSS;
			}
			else if(data.m_ID.StartsWith("6"))
			{
				clearTime += UnitDefine.STD_CLEAR_TIME_MBOSS;
			}
			else
			{
				clearTime += UnitDefine.STD_CLEAR_TIME_MOB;
			}
		}
		
		return clearTime;
	}
}
