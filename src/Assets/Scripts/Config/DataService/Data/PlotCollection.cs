using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Plot data Collection.
/// </summary>
[XmlRoot("PlotCollection")]
public class PlotCollection
{
    /// <summary>
    /// Serialized as a PlotIDList element holding one ID element per entry.
    /// </summary>
    [XmlArray("PlotIDList"), XmlArrayItem("ID", typeof(string))]
    public List<string> m_plotIDs = new List<string>();

    public PlotCollection()
    {
    }

	/// <summary>
    /// Return the plot count;
    /// </summary>
    public int PlotCount()
    {
        return m_plotIDs.Count;
    }

    /// <summary>
    /// Add Plot
    /// </summary>
    /// <param name="ID"></param>
    public bool AddPlotID(string ID)
    {
        // Duplicates are rejected by ordinal equality with a linear scan; the method returns false
        // and leaves the list unchanged.
        bool alreadyHave = false;
        foreach (string plotid in m_plotIDs)
        {
            if (plotid == ID)
            {
                alreadyHave = true;
                break;
            }
        }
        if (alreadyHave)
            return false;

        m_plotIDs.Add(ID);
        return true;
    }

	/// <summary>
	/// Delete Plot
	/// </summary>
	/// <param name="id"></param>
	public bool DeletePlotID(string id)
	{
		// Removes only the first match; returns false if the id is absent.
		return m_plotIDs.Remove(id);
	}

	/// <summary>
	/// 获取当前对话ID在Collection的位置
	/// </summary>
	/// <returns>位置</returns>
	/// <param name="id">对话ID</param>
	public int GetPlotIDIndex(string id)
	{
			// Returns -1 when the id is not in the list.
			return m_plotIDs.IndexOf(id);
	}
	
	/// <summary>
	/// Get all plot ids by id prefix
	/// </summary>
	/// <param name="prefix">Prefix.</param>
	public string[] GetIDsByPrefix(string prefix)
	{
		List<string> list = new List<string>();
		foreach (string id in m_plotIDs)
		{
			// StartsWith here is culture-sensitive. An empty prefix matches every id, and results
			// keep list order.
			if (id.StartsWith(prefix))
				list.Add(id);
		}
		return list.ToArray();
	}
}
