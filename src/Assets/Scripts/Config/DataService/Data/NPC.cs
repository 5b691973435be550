using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// NPC data Collection.
/// </summary>
[XmlRoot("NPCDataCollection")]
public class NPCDataCollection
{
    /// <summary>
    /// Serialized as an NPCIDList element holding one ID element per entry.
    /// </summary>
    [XmlArray("NPCIDList"), XmlArrayItem("ID", typeof(string))]
    public List<string> m_npcIDs = new List<string>();

    public NPCDataCollection()
    {
    }

	/// <summary>
    /// Return the NPC count;
    /// </summary>
    public int NPCCount()
    {
        return m_npcIDs.Count;
    }

    /// <summary>
    /// Add npc
    /// </summary>
    /// <param name="ID"></param>
    public bool AddNPCID(string ID)
    {
        // Duplicates are rejected by ordinal string equality with a linear scan. The method
        // returns false and leaves the list unchanged.
        bool alreadyHave = false;
        foreach (string npcid in m_npcIDs)
        {
            if (npcid == ID)
            {
                alreadyHave = true;
                break;
            }
        }
        if (alreadyHave)
            return false;

        m_npcIDs.Add(ID);
        return true;
    }

	/// <summary>
    /// Insert npc
    /// </summary>
    /// <param name="ID"></param>
    public bool InsertNPCID(string ID, int index)
    {
        // The duplicate check runs first. The index must be within 0..Count, or List.Insert throws
        // ArgumentOutOfRangeException.
        bool alreadyHave = false;
        foreach (string npcid in m_npcIDs)
        {
            if (npcid == ID)
            {
                alreadyHave = true;
                break;
            }
        }
        if (alreadyHave)
            return false;

        m_npcIDs.Insert(index, ID);
        return true;
    }

	/// <summary>
	/// Delete npc
	/// </summary>
	/// <param name="id"></param>
	public bool DeleteNPCID(string id)
	{
		// Removes only the first match; returns false if the id is absent.
		return m_npcIDs.Remove(id);
	}

	/// <summary>
	/// Get all NPC ids by id prefix
	/// </summary>
	/// <param name="prefix">Prefix.</param>
	public string[] GetIDsByPrefix(string prefix)
	{
		List<string> list = new List<string>();
		foreach (string id in m_npcIDs)
		{
			// StartsWith here is culture-sensitive. An empty prefix matches every id, and results
			// keep list order.
			if (id.StartsWith(prefix))
				list.Add(id);
		}
		return list.ToArray();
	}
	
}

/// <summary>
/// 对话
/// </summary>
public class NPCLine
{
    public enum Speaker
    {
        NPC,
        Player
    }

    /// <summary>
    /// 对话者
    /// </summary>
    public Speaker m_speaker = Speaker.NPC;

    /// <summary>
    /// 对话文字
    /// </summary>
    public string m_line = string.Empty;

    public NPCLine()
    { 
    }

    /// <summary>
    /// Defaults are NPC speaker and an empty line; this constructor overrides both.
    /// </summary>
    public NPCLine(Speaker speaker, string line)
    {
        m_speaker = speaker;
        m_line = line;
    }
    
}
