/*
 * Static lookups that read game data from Unity Resources text assets and return it to callers.
 * XML assets are deserialized with XmlSerializer. Localization assets are plain text split on
 * delimiters such as newlines, ';', '^' and '##'. Some getters keep the deserialized object in a
 * static field and return that same instance until ClearCache nulls it. Others load and
 * deserialize the asset again on every call. When an asset is missing, the getter returns an empty
 * object, null or an empty string, and stores nothing, so the next call tries the load again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


/// <summary>
/// Hermes class.
/// This class provide all Inquiry function to do game generic jobs. 
/// All return Value should NOT be written as a behaviour. All write job should be completed in Kairos or any Role.
/// </summary>
public class Hermes {
    
    /// <summary>
    /// Lazily filled caches, one per XML asset. A null field means not loaded yet. The field is set
    /// only when the asset was found, so a missing asset is retried on every call.
    /// </summary>
    private static SkillSpecific	skillSpecificCache = null;
	private static EffectSpecific	effectSpecificCache = null;
	private static SoundSpecific	soundSpecificCache = null;
    private static UnitDataCollection unitCollectionCache = null;
	private static EquipmentDataCollection equipmentDataCollection = null;
	private static AdditionDataCollection additionDataCollection = null;

	private static ChapterCollection chapterCollection = null;

	/// <summary>
	/// Filled only by GetSkillLevelData and GetSkillData. GetSkillDataCollection keeps its result
	/// in a local variable and never assigns this field.
	/// </summary>
	private static SkillDataCollection skillDataCollection = null;

    /// <summary>
    /// Indexed by (int)GameDef.Language to build the localized folder path, so this order must
    /// match that enum's numeric values. A language value of 4 or more would index past the end.
    /// </summary>
    public static string[] LOCALIZATION_DIR = new string[] { "cht", "chs", "en", "jpn" };

	/// <summary>
	/// Evaluates to 12. It stays correct only while ArenaLines is the last member and the values
	/// run from 0 with no gaps.
	/// </summary>
	public static int CatTypeCount = (int)LocalizedStringCatType.ArenaLines + 1;

	/// <summary>
	/// Each value is used as an index into ResourcePath.LocalizedStringsFileName, so the explicit
	/// numbers must line up with that array.
	/// </summary>
	public enum LocalizedStringCatType : int
	{
		General = 0,
		Skill = 1,
		Unit = 2,
		NPC = 3,
		PlotSpeakerName = 4,
		Equipment = 5,
		Addition = 6,
		Formation = 7,
		Tutorial = 8,
		Achievement = 9,
		PlotTitle = 10,
		ArenaLines = 11,
	}
    
    //
	// Global
	// 
	
	public static void Preload()
	{
		// Called for side effects: each caching getter stores its collection here, so later
		// lookups skip parsing. The GetSkillDataCollection call at the end parses the skill XML
		// but keeps nothing.
		GetSoundSpecific();
		GetEffectSpecific();
		GetSkillSpecific();
		GetEquipmentDataCollection();
		GetAdditionDataCollection();
		GetUnitDataCollection();
		GetSkillDataCollection();
	}

	public static void PreloadChapterCollection()
	{
		GetChapterCollection ();
	}

	public static void  PreloadUnitDataCollection()
	{
		GetUnitDataCollection ();
	}

	public static void  PreloadSkillDataCollection()
	{
		GetSkillDataCollection ();
	}

	/// <summary>
	/// After this, the next call to each caching getter reloads and reparses its asset. Objects
	/// already returned stay with their callers and are not touched.
	/// </summary>
	public static void ClearCache()
	{
		skillSpecificCache = null;
		effectSpecificCache = null;
		soundSpecificCache = null;
        unitCollectionCache = null;
		equipmentDataCollection = null;
		additionDataCollection = null;
		chapterCollection = null;
		skillDataCollection = null;
	}

	/// <summary>
	/// Lazy load. The first call with the asset present parses and stores the result, and later
	/// calls return the same instance.
	/// </summary>
	public static SoundSpecific GetSoundSpecific()
	{
		if (soundSpecificCache == null)
		{
			// Resources.Load with typeof(TextAsset) followed by 'as' yields null both when the
			// path is absent and when the asset is of another type.
			TextAsset soundSpecificXMLText = Resources.Load(ResourcePath.SoundSpXMLFile, typeof(TextAsset)) as TextAsset;
			if (soundSpecificXMLText != null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SoundSpecific));
				
				StringReader reader = new StringReader(soundSpecificXMLText.text);
				XmlTextReader  xmlReader = new XmlTextReader(reader);
				// With no resolver, the reader does not fetch external DTDs or entities named in
				// the XML.
				xmlReader.XmlResolver = null;
				soundSpecificCache = serializer.Deserialize(xmlReader) as SoundSpecific;
				xmlReader.Close();
				
				return soundSpecificCache;
			}
			else
			{
				// This empty fallback is not stored, so each call made while the asset is missing
				// logs again and returns a new, separate instance.
				Debug.Log("Oops! soundSpecific xml is null? Creating an empty one.");
				return new SoundSpecific();
			}
		}
		
		return soundSpecificCache;
	}

	// Get the section data with given chapter and section.
	public static SectionData GetSectionData(ChapterCollection.LineType lineType, int chapter, int section)
	{
		// Parses the whole chapter XML on every call into a local variable that shadows the static
		// cache. Neither reads nor fills GetChapterCollection's stored instance.
		TextAsset chapterXMLText = Resources.Load(ResourcePath.ChapterXMLFile, typeof(TextAsset)) as TextAsset;
		if (chapterXMLText != null) 
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ChapterCollection));
			
			StringReader reader = new StringReader(chapterXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
            
			ChapterCollection chapterCollection = serializer.Deserialize(xmlReader) as ChapterCollection;
			xmlReader.Close();
			
			// Any line type other than Main is treated as a sub line.
			if (lineType == ChapterCollection.LineType.Main)
			{
				return chapterCollection.GetMainLineSectionData(chapter, section);
			}
			else
			{
				return chapterCollection.GetSubLineSectionData(chapter, section);
			}
		} 
		else 
		{
			Debug.Log("Oops! chapterData xml is null? Return a null section data.");
			return null;
		}
	}

	// Get the chapter data with given chapter.
	public static ChapterData GetChapterData(ChapterCollection.LineType lineType, int chapter)
	{
		// Same fresh parse as GetSectionData, but it returns the whole chapter rather than one
		// section.
		TextAsset chapterXMLText = Resources.Load(ResourcePath.ChapterXMLFile, typeof(TextAsset)) as TextAsset;
		if (chapterXMLText != null) 
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ChapterCollection));
			
			StringReader reader = new StringReader(chapterXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
			
			ChapterCollection chapterCollection = serializer.Deserialize(xmlReader) as ChapterCollection;
			xmlReader.Close();
			
			if (lineType == ChapterCollection.LineType.Main)
			{
				return chapterCollection.GetMainLineChapterData(chapter);
			}
			else
			{
				return chapterCollection.GetSubLineChapterData(chapter);
			}
		} 
		else 
		{
			Debug.Log("Oops! chapterData xml is null? Return a null section data.");
			return null;
		}
	}
	
	public static ChapterCollection GetChapterCollection()
	{
		// Shares the chapterCollection field with PreloadChapterCollection. Only this method
		// assigns it.
		if (chapterCollection == null)
		{
			TextAsset chapterXMLText = Resources.Load(ResourcePath.ChapterXMLFile, typeof(TextAsset)) as TextAsset;
			if (chapterXMLText != null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ChapterCollection));
				
				StringReader reader = new StringReader(chapterXMLText.text);
				XmlTextReader  xmlReader = new XmlTextReader(reader);
				xmlReader.XmlResolver = null;
				
				chapterCollection = serializer.Deserialize(xmlReader) as ChapterCollection;
				xmlReader.Close();
				
				return chapterCollection;
			}
			else
			{
				Debug.Log("Oops! chapterData xml is null? Creating an empty one.");
				return new ChapterCollection();
			}
		}
		
		return chapterCollection;
	}

	public static List<string> GetDialogueIDsToProgress(SaveTrunk st)
	{
		// If the chapter asset is missing, the query runs against a newly built empty
		// ChapterCollection.
		return GetChapterCollection().GetDialogueIDsToProgress(st);
	}

	
	public static EffectSpecific GetEffectSpecific()
	{
		// Same lazy-load pattern as GetSoundSpecific, backed by effectSpecificCache.
		if (effectSpecificCache == null)
		{
			TextAsset effectSpecificXMLText = Resources.Load(ResourcePath.EffectSpXMLFile, typeof(TextAsset)) as TextAsset;
			if (effectSpecificXMLText != null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(EffectSpecific));
				
				StringReader reader = new StringReader(effectSpecificXMLText.text);
				XmlTextReader  xmlReader = new XmlTextReader(reader);
				xmlReader.XmlResolver = null;
				effectSpecificCache = serializer.Deserialize(xmlReader) as EffectSpecific;
				xmlReader.Close();
				
				return effectSpecificCache;
			}
			else
			{
				Debug.Log("Oops! effectSpecific xml is null? Creating an empty one.");
				return new EffectSpecific();
			}
		}
		
		return effectSpecificCache;
	}
	
	public static SkillSpecific GetSkillSpecific()
	{
		// Same lazy-load pattern, backed by skillSpecificCache.
		if (skillSpecificCache == null)
		{
			TextAsset skillSpecificXMLText = Resources.Load(ResourcePath.SkillSpXMLFile, typeof(TextAsset)) as TextAsset;
			if (skillSpecificXMLText != null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SkillSpecific));
				
				StringReader reader = new StringReader(skillSpecificXMLText.text);
				XmlTextReader  xmlReader = new XmlTextReader(reader);
				xmlReader.XmlResolver = null;
				skillSpecificCache = serializer.Deserialize(xmlReader) as SkillSpecific;
				xmlReader.Close();
				
				return skillSpecificCache;
			}
			else
			{
				Debug.Log("Oops! skillSpecific xml is null? Creating an empty one.");
				return new SkillSpecific();
			}
		}
		
		return skillSpecificCache;
	}

	public static SkillLevelData GetSkillLevelData(string skillID, int level)
	{
		// The first call loads and stores skillDataCollection, which GetSkillData then reuses.
		if (skillDataCollection == null)
		{
			TextAsset skillDataXMLText = Resources.Load(ResourcePath.SkillXMLFile, typeof(TextAsset)) as TextAsset;
			if (skillDataXMLText != null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SkillDataCollection));
				
				StringReader reader = new StringReader(skillDataXMLText.text);
				XmlTextReader  xmlReader = new XmlTextReader(reader);
				xmlReader.XmlResolver = null;
				
				skillDataCollection = serializer.Deserialize(xmlReader) as SkillDataCollection;
				xmlReader.Close();
				
				SkillData skillData = null;
				// GetSkillData returns true when the ID is found and fills skillData through the
				// ref parameter.
				if (skillDataCollection.GetSkillData(skillID, ref skillData))
				{
					// Levels are 1-based: level 1 reads index 0, and level 3 with three entries
					// reads index 2. Level 0, or a level above Count, returns null.
					if (skillData.m_skillLevelDataList.Count >= level && level != 0)
					{
						return skillData.m_skillLevelDataList[level-1];
					}
					else
					{
						return null;
					}
				}
				else
				{
					return null;
				}
			}
			else 
			{
				// Nothing is stored here, so a later call reloads the asset.
				Debug.Log("Oops! skillData xml is null? Creating an empty one.");
				return null;
			}
		}
		else
		{
			// Cached path: the same ID and level rules as the loading branch, with no asset
			// access.
			SkillData skillData = null;
			if (skillDataCollection.GetSkillData(skillID, ref skillData))
			{
				if (skillData.m_skillLevelDataList.Count >= level && level != 0)
				{				
					return skillData.m_skillLevelDataList[level-1];
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

	}

	public static SkillData GetSkillData(string skillID)
	{
		// Shares skillDataCollection with GetSkillLevelData, so whichever of the two runs first
		// loads it for both.
		if (skillDataCollection == null)
		{
			TextAsset skillDataXMLText = Resources.Load(ResourcePath.SkillXMLFile, typeof(TextAsset)) as TextAsset;
			if (skillDataXMLText != null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SkillDataCollection));
				
				StringReader reader = new StringReader(skillDataXMLText.text);
				XmlTextReader  xmlReader = new XmlTextReader(reader);
				xmlReader.XmlResolver = null;
				
				skillDataCollection = serializer.Deserialize(xmlReader) as SkillDataCollection;
				xmlReader.Close();
				
				SkillData skillData = null;
				if (skillDataCollection.GetSkillData(skillID, ref skillData))
				{
					return skillData;
				}
				else
				{
					return null;
				}
			}
			else 
			{
				Debug.Log("Oops! skillData xml is null? Creating an empty one.");
				return null;
			}
		}
		else
		{
			SkillData skillData = null;
			if (skillDataCollection.GetSkillData(skillID, ref skillData))
			{			
				return skillData;
			}
			else
			{
				return null;
			}
		}
	}
	
	public static SkillDataCollection GetSkillDataCollection()
	{
		// Loads and parses the skill XML on each call and returns a new object every time. A
		// missing asset yields an empty collection rather than null.
		TextAsset skillDataXMLText = Resources.Load(ResourcePath.SkillXMLFile, typeof(TextAsset)) as TextAsset;
		if (skillDataXMLText != null)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(SkillDataCollection));
			
			StringReader reader = new StringReader(skillDataXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
			
			SkillDataCollection skillDataCollection = serializer.Deserialize(xmlReader) as SkillDataCollection;
			xmlReader.Close();
		
			return skillDataCollection;
		}
	
		Debug.Log("Oops! skillData xml is null? Creating an empty one.");
		return new SkillDataCollection();
	}

	public static UnitLevelData GetUnitLevelData(string unitID, int level)
	{		
		// Parses the unit XML on every call and does not use unitCollectionCache. Level indexing
		// follows the same 1-based rule as GetSkillLevelData.
		TextAsset unitDataXMLText = Resources.Load(ResourcePath.UnitDataCollectionXMLFile, typeof(TextAsset)) as TextAsset;
		if (unitDataXMLText != null)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(UnitDataCollection));
			
			StringReader reader = new StringReader(unitDataXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
			
			UnitDataCollection unitCollection = serializer.Deserialize(xmlReader) as UnitDataCollection;
			xmlReader.Close();
			
			UnitData unitData = null;
			if (unitCollection.GetUnitData(unitID, ref unitData))
			{
				if (unitData.m_unitLevelDataList.Count >= level && level != 0)
				{
					// For example, level 2 returns m_unitLevelDataList[1].
					return unitData.m_unitLevelDataList[level-1];
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}
		else 
		{
			Debug.Log("Oops! unitData xml is null?");
			return null;
		}
	}
	
	public static UnitData GetUnitData(string unitID)
	{
        // Shares unitCollectionCache with GetUnitDataCollection and PreloadUnitDataCollection. A
        // miss on the ID returns null without reloading.
        if (unitCollectionCache == null)
        {
            TextAsset unitDataXMLText = Resources.Load(ResourcePath.UnitDataCollectionXMLFile, typeof(TextAsset)) as TextAsset;
            if (unitDataXMLText != null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(UnitDataCollection));

                StringReader reader = new StringReader(unitDataXMLText.text);
                XmlTextReader xmlReader = new XmlTextReader(reader);
                xmlReader.XmlResolver = null;

                unitCollectionCache = serializer.Deserialize(xmlReader) as UnitDataCollection;
                xmlReader.Close();

                UnitData unitData = null;
                if (unitCollectionCache.GetUnitData(unitID, ref unitData))
                {
                    return unitData;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                Debug.Log("Oops! unitData xml is null?");
                return null;
            }
        }
        else
        {
            UnitData unitData = null;
            if (unitCollectionCache.GetUnitData(unitID, ref unitData))
            {
                return unitData;
            }
            else
            {
                return null;
            }
        }
	}
	
	public static UnitDataCollection GetUnitDataCollection()
	{
        // A missing asset returns an empty collection, where GetUnitData returns null in the same
        // case.
        if (unitCollectionCache == null)
        {
            TextAsset unitDataXMLText = Resources.Load(ResourcePath.UnitDataCollectionXMLFile, typeof(TextAsset)) as TextAsset;
            if (unitDataXMLText != null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(UnitDataCollection));

                StringReader reader = new StringReader(unitDataXMLText.text);
                XmlTextReader xmlReader = new XmlTextReader(reader);
                xmlReader.XmlResolver = null;

                unitCollectionCache = serializer.Deserialize(xmlReader) as UnitDataCollection;
                xmlReader.Close();

                return unitCollectionCache;
            }

            Debug.Log("Oops! unitData xml is null? Creating an empty one.");
            return new UnitDataCollection();
        }

        return unitCollectionCache;
	}
	
	public static string GetLine(GameDef.Language lang, string plotID, string lineID)
	{
		// The path is LocalizedDataPath + language folder + "/" + LinesFileName + "_" + plotID.
		// This is an untyped load, so a non-text asset at that path also ends as null.
		TextAsset lineDataTextAsset = Resources.Load(ResourcePath.LocalizedDataPath + LOCALIZATION_DIR[(int)lang] + "/" + ResourcePath.LinesFileName + "_" + plotID) as TextAsset;
		if (lineDataTextAsset != null)
		{
			// "\r\n" is listed first, so a Windows line break counts as one separator. Blank lines
			// are dropped.
			string[] lines = lineDataTextAsset.text.Split(new string[] {"\r\n", "\n", "\r"}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string line in lines)
			{
				// Each line must be "id^text" with exactly one '^'. A line whose text holds
				// another '^' splits into three parts and is skipped. For example, "L01^Hello"
				// with lineID "L01" returns "Hello".
				string[] lineStrings = line.Split('^');
				if (lineStrings.Length == 2 && !string.IsNullOrEmpty(lineStrings[0]) && lineStrings[0] == lineID)
				{
					return lineStrings[1];
				}
			}
			
			// Returns an empty string for an unknown ID and for a missing asset alike, so callers
			// cannot tell the two apart.
			return string.Empty;
		}
		else
		{
			return string.Empty;
		}
		
	}
	
	//
	// Stage data
	// 
	public static StageCollection GetStageCollection()
	{
		// No cache: each call loads and parses the stage XML again and returns a new object.
		TextAsset stageXMLText = Resources.Load(ResourcePath.StageCollectionXMLFile, typeof(TextAsset)) as TextAsset;
		if (stageXMLText != null)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(StageCollection));
			
			StringReader reader = new StringReader(stageXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
			StageCollection stageCollection = serializer.Deserialize(xmlReader) as StageCollection;
			xmlReader.Close();

			return stageCollection;
		}
		else
		{
			Debug.Log("Oops! stage xml is null? Creating an empty one.");
			return new StageCollection();
		}
	}
	
	//
	// Plot Data
	// 
	public static PlotCollection GetPlotCollection()
	{
		// No cache: each call parses the plot collection XML again.
		TextAsset plotXMLText = Resources.Load(ResourcePath.PlotCollectionXMLFile, typeof(TextAsset)) as TextAsset;
		if (plotXMLText != null)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(PlotCollection));
			
			StringReader reader = new StringReader(plotXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
			PlotCollection plotCollection = serializer.Deserialize(xmlReader) as PlotCollection;
			xmlReader.Close();
			
			return plotCollection;
		}
		else
		{
			Debug.Log("Oops! plotCollection xml is null? Creating an empty one.");
			return new PlotCollection();
		}
	}
	
	// Get individual Plot
	public static Plot GetPlot(string ID)
	{
		// One asset per plot, named "Plot_" + ID under PlotXMLDir. A missing asset yields a new
		// Plot built from the ID.
		TextAsset plotXMLText = Resources.Load(ResourcePath.PlotXMLDir + "Plot_" + ID, typeof(TextAsset)) as TextAsset;
		if (plotXMLText != null)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(Plot));
			
			StringReader reader = new StringReader(plotXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
			Plot plot = serializer.Deserialize(xmlReader) as Plot;
			xmlReader.Close();
			
			return plot;
		}
		else
		{
			return new Plot(ID);
		}
	}
	
	public static Dictionary<string, string> GetLocalizedPlotSpeakerName(GameDef.Language lang)
	{
		// Entries are split only on ';', with empty entries kept, so any whitespace or line break
		// after a ';' becomes part of the next key. Empty entries fail the Length check and are
		// skipped.
		TextAsset stringDataTextAsset = Resources.Load(ResourcePath.LocalizedDataPath + LOCALIZATION_DIR[(int)lang] + "/" + ResourcePath.LocalizedStringsFileName[(int)LocalizedStringCatType.PlotSpeakerName]) as TextAsset;
		if (stringDataTextAsset != null)
		{
			Dictionary<string, string> data = new Dictionary<string, string>();
			
			string[] dataStrings = stringDataTextAsset.text.Split(new string[] {";"}, StringSplitOptions.None);
			foreach (string dataString in dataStrings)
			{
				string[] strings = dataString.Split('^');
				if (strings.Length == 2 && !string.IsNullOrEmpty(strings[0]))
				{
					// Dictionary.Add throws ArgumentException on a duplicate key, so each speaker
					// ID must appear only once in the file.
					data.Add(strings[0], strings[1]);
				}
			}
			
			return data;
			
		}
		else
		{
			return new Dictionary<string, string>();
		}
		
	}
	
	//
	// String Data
	// 
	public static LocalizedStringData GetLocalizedStringData()
	{
		TextAsset stringDataXMLText = Resources.Load(ResourcePath.LocalizedStringDataXMLFile, typeof(TextAsset)) as TextAsset;
		if (stringDataXMLText != null)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(LocalizedStringData));
			
			StringReader reader = new StringReader(stringDataXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
			LocalizedStringData stringData = serializer.Deserialize(xmlReader) as LocalizedStringData;
			xmlReader.Close();
			
			return stringData;
		}
		else
		{
			return new LocalizedStringData();
		}
	}
	
	// e.g. Get the string with string ID, leave color and newLine process to the wrapper function below.
	public static string GetLocalizedString(LocalizedStringCatType catType, GameDef.Language lang, string ID)
	{
		// Reloads the category file and scans it linearly on every call, using the same "id^text;"
		// format as GetLocalizedPlotSpeakerName. The first entry whose ID matches exactly wins.
		TextAsset stringDataTextAsset = Resources.Load(ResourcePath.LocalizedDataPath + LOCALIZATION_DIR[(int)lang] + "/" + ResourcePath.LocalizedStringsFileName[(int)catType]) as TextAsset;
		if (stringDataTextAsset != null)
		{
			string[] dataStrings = stringDataTextAsset.text.Split(new string[] {";"}, StringSplitOptions.None);
			foreach (string dataString in dataStrings)
			{
				string[] strings = dataString.Split('^');
				if (strings.Length == 2 && !string.IsNullOrEmpty(strings[0]))
				{
					if (strings[0] == ID)
					{
						return strings[1];
					}
				}
			}
			
			return string.Empty;
		}
		else
		{
			// Unlike the other text lookups, a missing file here is logged as an error, yet the
			// caller still just gets an empty string.
			Debug.LogError("Load string text asset failed.");
			return string.Empty;  
		}
	}
	
	//
	// NPC
	// 
	
	public static NPCDataCollection GetNPCDataCollection()
	{
		// No cache: each call parses the NPC collection XML again.
		TextAsset NPCXMLText = Resources.Load(ResourcePath.NPCCollectionXMLFile, typeof(TextAsset)) as TextAsset;
		if (NPCXMLText != null)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(NPCDataCollection));
			
			StringReader reader = new StringReader(NPCXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
			NPCDataCollection NPCCollection = serializer.Deserialize(xmlReader) as NPCDataCollection;
			xmlReader.Close();
			
			return NPCCollection;
		}
		else
		{
			Debug.Log("Oops! NPCCollectionXMLFile xml is null? Creating an empty one.");
			return new NPCDataCollection();
		}
	}
	
	public static NPCData GetNPCData(string ID)
	{
		// One asset per NPC, at NPCXMLFile + "_" + ID. A missing asset yields a new NPCData built
		// from the ID.
		TextAsset NPCXMLText = Resources.Load(ResourcePath.NPCXMLFile + "_" + ID, typeof(TextAsset)) as TextAsset;
		if (NPCXMLText != null)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(NPCData));
			
			StringReader reader = new StringReader(NPCXMLText.text);
			XmlTextReader  xmlReader = new XmlTextReader(reader);
			xmlReader.XmlResolver = null;
			NPCData NPC = serializer.Deserialize(xmlReader) as NPCData;
			xmlReader.Close();
			
			return NPC;
		}
		else
		{
			return new NPCData(ID);
		}
	}
	
	public static string GetNPCLine(GameDef.Language lang, int dialogueIndex, string npcID, string lineID)
	{
		// The file holds dialogues separated by "##", lines separated by ";", and entries of the
		// form "id^text". dialogueIndex is zero-based over the non-empty dialogues.
		TextAsset lineDataTextAsset = Resources.Load(ResourcePath.LocalizedDataPath + LOCALIZATION_DIR[(int)lang] + "/" + ResourcePath.NPCLinesFileName + "/" + ResourcePath.NPCLinesFileName + "_" + npcID) as TextAsset;
		if (lineDataTextAsset != null)
		{
			string[] dialogues = lineDataTextAsset.text.Split(new string[] {"##"}, StringSplitOptions.RemoveEmptyEntries);
			// An index at or beyond the dialogue count falls through to the empty-string result.
			// For example, "a^x;b^y##c^z" holds two dialogues, and index 1 with lineID "c" returns
			// "z".
			if (dialogues.Length > dialogueIndex)
			{
				string[] lines = dialogues[dialogueIndex].Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries);
				
				foreach (string line in lines)
				{
					// RemoveEmptyEntries means "id^" yields one part and is skipped. It also means
					// "id^^text" still counts as two parts. GetNPCLines splits without removing
					// empties, so the two methods can disagree on such lines.
					string[] lineStrings = line.Split(new string[] {"^"}, StringSplitOptions.RemoveEmptyEntries);
					if (lineStrings.Length == 2 && !string.IsNullOrEmpty(lineStrings[0]) && lineStrings[0] == lineID)
					{
						return lineStrings[1];
					}
				}
			}
			
			return string.Empty;
		}
		else
		{
			return string.Empty;
		}
		
	}
	
	public static List<List<NPCLine>> GetNPCLines(GameDef.Language lang, string npcID)
	{
		// Returns one inner list per "##" dialogue, in file order. A missing asset leaves the
		// outer list empty.
		List<List<NPCLine>> dialogues = new List<List<NPCLine>>();
		
		TextAsset lineDataTextAsset = Resources.Load(ResourcePath.LocalizedDataPath + LOCALIZATION_DIR[(int)lang] + "/" + ResourcePath.NPCLinesFileName + "/" + ResourcePath.NPCLinesFileName + "_" + npcID) as TextAsset;
		if (lineDataTextAsset != null)
		{
			string[] diags = lineDataTextAsset.text.Split(new string[] {"##"}, StringSplitOptions.RemoveEmptyEntries);
			
			for (int i=0;i<diags.Length;i++)
			{
				dialogues.Add(new List<NPCLine>());
				
				string[] lines = diags[i].Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries);
				
				foreach (string line in lines)
				{
					// Every non-empty ';' segment adds exactly one NPCLine, including malformed
					// ones. This keeps each list position equal to the segment's order within its
					// dialogue. The ID before '^' is read but not kept.
					string[] lineStrings = line.Split(new char[] {'^'});
					
					if (lineStrings.Length == 2 && !string.IsNullOrEmpty(lineStrings[0]))
					{
						
						
						
						// The text after '^' is expected as "prefix_content". "3^P_hello" gives a
						// Player line "hello", and "3^N_hi" gives an NPC line "hi".
						string[] speakerInfo = lineStrings[1].Split(new string[] {"_"}, StringSplitOptions.RemoveEmptyEntries);
						
						// Content with its own '_' splits into three or more parts, so "P_a_b"
						// becomes an NPC line with empty text.
						if (speakerInfo.Length == 2)
						{
							if (speakerInfo[0] == "P")
							{
								dialogues[i].Add(new NPCLine(NPCLine.Speaker.Player, speakerInfo[1]));
							}
							else
							{
								dialogues[i].Add(new NPCLine(NPCLine.Speaker.NPC, speakerInfo[1]));
							}
						}
						else
						{
							dialogues[i].Add(new NPCLine(NPCLine.Speaker.NPC, string.Empty));
						}
						
						
						
					}
					else
					{
						// A segment without exactly one '^', or with an empty ID, becomes an NPC
						// placeholder with empty text.
						dialogues[i].Add(new NPCLine(NPCLine.Speaker.NPC, string.Empty));
					}
				}
			}
		}
		
		
		
		return dialogues;
		
	}

	//
	// Equipment
	// 

	public static EquipmentDataCollection GetEquipmentDataCollection()
	{
		// Shared by Preload and by every equipment lookup below, so those lookups parse the XML at
		// most once between ClearCache calls.
		if (equipmentDataCollection == null)
		{
			TextAsset equipmentXMLText = Resources.Load(ResourcePath.EquipmentXMLFile, typeof(TextAsset)) as TextAsset;
			if (equipmentXMLText != null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(EquipmentDataCollection));
				
				StringReader reader = new StringReader(equipmentXMLText.text);
				XmlTextReader  xmlReader = new XmlTextReader(reader);
				xmlReader.XmlResolver = null;
				equipmentDataCollection = serializer.Deserialize(xmlReader) as EquipmentDataCollection;
				xmlReader.Close();
				
				return equipmentDataCollection;
			}
			else
			{
				Debug.Log("Oops! EquipmentXMLFile xml is null? Creating an empty one.");
				return new EquipmentDataCollection();
			}
		}
		
		return equipmentDataCollection;
		
	}

	public static ArmorData GetArmorData(string ID)
	{
		// Goes through the cached collection and scans the armor list linearly. The first exact,
		// case-sensitive ID match is returned, and no match gives null.
		EquipmentDataCollection equipmentDataCollection = GetEquipmentDataCollection();
		if (equipmentDataCollection != null)
		{
			foreach (ArmorData armorData in equipmentDataCollection.m_armorDataList)
			{
				if (armorData.m_ID == ID)
				{
					return armorData;
				}
			}
			
			return null;
		}
		else
		{
			return null;
		}
	}

	public static WeaponData GetWeaponData(string ID)
	{
		// Same scan as GetArmorData, over m_weaponDataList.
		EquipmentDataCollection equipmentDataCollection = GetEquipmentDataCollection();
		if (equipmentDataCollection != null)
		{
			foreach (WeaponData weaponData in equipmentDataCollection.m_weaponDataList)
			{
				if (weaponData.m_ID == ID)
				{
					return weaponData;
				}
			}
			
			return null;
		}
		else
		{
			return null;
		}
	}

	public static TrinketData GetTrinketData(string ID)
	{
		// Same scan as GetArmorData, over m_trinketDataList.
		EquipmentDataCollection equipmentDataCollection = GetEquipmentDataCollection();
		if (equipmentDataCollection != null)
		{
			foreach (TrinketData trinketData in equipmentDataCollection.m_trinketDataList)
			{
				if (trinketData.m_ID == ID)
				{
					return trinketData;
				}
			}
			
			return null;
		}
		else
		{
			return null;
		}
	}
	
	public static EquipmentData GetEquipmentData(string ID)
	{
		// Searches armor, then weapons, then trinkets. If one ID appears in several lists, the
		// armor entry is returned.
		EquipmentDataCollection equipmentDataCollection = GetEquipmentDataCollection();
		if (equipmentDataCollection != null)
		{
			// Turn that data on the way...
			foreach (ArmorData armorData in equipmentDataCollection.m_armorDataList)
			{
				if (armorData.m_ID == ID)
				{
					return armorData;
				}
			}
			
			foreach (WeaponData weaponData in equipmentDataCollection.m_weaponDataList)
			{
				if (weaponData.m_ID == ID)
				{
					return weaponData;
				}
			}
			
			foreach (TrinketData trinketData in equipmentDataCollection.m_trinketDataList)
			{
				if (trinketData.m_ID == ID)
				{
					return trinketData;
				}
			}
			
			return null;
		}
		else
		{
			return null;
		}
	}

	//
	// Addition
	// 

	public static AdditionDataCollection GetAdditionDataCollection()
	{
		// Shared by Preload and the addition lookups below.
		if (additionDataCollection == null)
		{
			TextAsset additionXMLText = Resources.Load(ResourcePath.AdditionXMLFile, typeof(TextAsset)) as TextAsset;
			if (additionXMLText != null)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(AdditionDataCollection));
				
				StringReader reader = new StringReader(additionXMLText.text);
				XmlTextReader  xmlReader = new XmlTextReader(reader);
				xmlReader.XmlResolver = null;
				additionDataCollection = serializer.Deserialize(xmlReader) as AdditionDataCollection;
				xmlReader.Close();
				
				return additionDataCollection;
			}
			else
			{
				Debug.Log("Oops! AdditionXMLFile xml is null? Creating an empty one.");
				AdditionDataCollection emptyAdditionDataCollection = new AdditionDataCollection();
				// Unlike the other empty fallbacks, this one calls Initialize before returning.
				// The object is still not stored, so the next call retries the load.
				emptyAdditionDataCollection.Initialize();
				return emptyAdditionDataCollection;
			}
		}
		
		return additionDataCollection;
	}
	
	public static ArmorAdditionData GetArmorAdditionData(string ID)
	{
		// Walks three levels: level entries, then their level-quality entries, then the armor
		// additions inside each. The first matching ID is returned.
		AdditionDataCollection additionDataCollection = GetAdditionDataCollection();
		if (additionDataCollection != null)
		{
			// Turn that data on the way...
			foreach (ArmorAdditionLevelData armorAdditionLDataCollection in additionDataCollection.m_armorAdditionLDataList)
			{
				foreach (ArmorAdditionLevelQualityData armorAdditionLQDataCollection in armorAdditionLDataCollection.m_LQDataList)
				{
					foreach (ArmorAdditionData armorData in armorAdditionLQDataCollection.m_armorAdditions)
					{
						if (armorData.m_ID == ID)
						{
							return armorData;
						}
					}
				}
			}
			
			return null;
		}
		else
		{
			return null;
		}
	}
	
	public static WeaponAdditionData GetWeaponAdditionData(string ID)
	{
		// Same three-level walk as GetArmorAdditionData, over the weapon addition lists.
		AdditionDataCollection additionDataCollection = GetAdditionDataCollection();
		if (additionDataCollection != null)
		{
			// Turn that data on the way...
			foreach (WeaponAdditionLevelData weaponAdditionLDataCollection in additionDataCollection.m_weaponAdditionLDataList)
			{
				foreach (WeaponAdditionLevelQualityData weaponAdditionLQDataCollection in weaponAdditionLDataCollection.m_LQDataList)
				{
					foreach (WeaponAdditionData weaponData in weaponAdditionLQDataCollection.m_weaponAdditions)
					{
						if (weaponData.m_ID == ID)
						{
							return weaponData;
						}
					}
				}
			}
			
			return null;
		}
		else
		{
			return null;
		}
	}
	
	public static TrinketAdditionData GetTrinketAdditionData(string ID)
	{
		// Same three-level walk, over the trinket addition lists.
		AdditionDataCollection additionDataCollection = GetAdditionDataCollection();
		if (additionDataCollection != null)
		{
			// Turn that data on the way...
			foreach (TrinketAdditionLevelData trinketAdditionLDataCollection in additionDataCollection.m_trinketAdditionLDataList)
			{
				foreach (TrinketAdditionLevelQualityData trinketAdditionLQDataCollection in trinketAdditionLDataCollection.m_LQDataList)
				{
					foreach (TrinketAdditionData trinketData in trinketAdditionLQDataCollection.m_trinketAdditions)
					{
						if (trinketData.m_ID == ID)
						{
							return trinketData;
						}
					}
				}
			}
			
			return null;
		}
		else
		{
			return null;
		}
	}

	public static AdditionData GetAdditionData(string ID)
	{
		// Searches armor, then weapon, then trinket additions. An ID shared across kinds resolves
		// to the first kind in that order.
		AdditionDataCollection additionDataCollection = Hermes.GetAdditionDataCollection();
		if (additionDataCollection != null)
		{
			// Turn that data on the way...
			foreach (ArmorAdditionLevelData armorAdditionLDataCollection in additionDataCollection.m_armorAdditionLDataList)
			{
				foreach (ArmorAdditionLevelQualityData armorAdditionLQDataCollection in armorAdditionLDataCollection.m_LQDataList)
				{
					foreach (ArmorAdditionData armorData in armorAdditionLQDataCollection.m_armorAdditions)
					{
						if (armorData.m_ID == ID)
						{
							return armorData;
						}
					}
				}
			}
			
			foreach (WeaponAdditionLevelData weaponAdditionLDataCollection in additionDataCollection.m_weaponAdditionLDataList)
			{
				foreach (WeaponAdditionLevelQualityData weaponAdditionLQDataCollection in weaponAdditionLDataCollection.m_LQDataList)
				{
					foreach (WeaponAdditionData weaponData in weaponAdditionLQDataCollection.m_weaponAdditions)
					{
						if (weaponData.m_ID == ID)
						{
							return weaponData;
						}
					}
				}
			}
			
			foreach (TrinketAdditionLevelData trinketAdditionLDataCollection in additionDataCollection.m_trinketAdditionLDataList)
			{
				foreach (TrinketAdditionLevelQualityData trinketAdditionLQDataCollection in trinketAdditionLDataCollection.m_LQDataList)
				{
					foreach (TrinketAdditionData trinketData in trinketAdditionLQDataCollection.m_trinketAdditions)
					{
						if (trinketData.m_ID == ID)
						{
							return trinketData;
						}
					}
				}
			}
			
			return null;
		}
		else
		{
			return null;
		}
	}


    public static string GetTestWP8StoreXML()
    {
        // Returns the asset's raw text without parsing. A missing asset gives an empty string
        // after a log message.
        TextAsset textAsset = Resources.Load(ResourcePath.TestWP8StoreXML, typeof(TextAsset)) as TextAsset;
        if (textAsset != null)
        {
            return textAsset.text;
        }
        Debug.Log("Oops! TestStoreXML is null?");
        return string.Empty;
    }
}
