using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;


[XmlRoot("StageCollection")]
public class StageCollection
{   
    [XmlArray("StageComoundList"), XmlArrayItem("StageCompound", typeof(StageCompound))]
    public List<StageCompound> m_stageComoundList = new List<StageCompound>();

    public bool GetStageCompound(string ID, ref StageCompound returnStage)
    {
        foreach(StageCompound stage in m_stageComoundList)
        {
            if(stage.m_ID == ID)
            {
                returnStage = stage;
                return true;
            }
        }
        return false;
    }

    public List<string> GetAllStageID()
    {
        List<string> returnIDList = new List<string>();
        foreach(StageCompound stage in m_stageComoundList)
        {
            returnIDList.Add(stage.m_ID);
        }
        return returnIDList;
    }

    public bool AddStage(string ID)
    {
        bool alreadyHave = false;
        foreach (StageCompound stage in m_stageComoundList)
        {
            if(stage.m_ID == ID)
            {
                alreadyHave = true;
                break;
            }
        }

        if(alreadyHave)
        {
            return false;
        }
        else
        {
            StageCompound newCompound = new StageCompound();
            newCompound.m_ID = ID;
            m_stageComoundList.Add(newCompound);
            return true;
        }
    }

    public int Count()
    {
        return m_stageComoundList.Count;
    }
}

[System.Serializable]
[XmlType("StageCompound")]
public class StageCompound
{
    [XmlAttribute("stageID", DataType = "string")]
    public string m_ID;

    [XmlElement("Layer01Sprite")]
    public string m_layer01Sprite = string.Empty;

    [XmlElement("Layer02Sprite")]
    public string m_layer02Sprite = string.Empty;

    [XmlElement("Layer03_1Sprite")]
    public string m_layer03_1Sprite = string.Empty;
    [XmlElement("Layer03_1DisplayRate")]
    public float m_layer03_1DisplayRate = 1.0f;

    [XmlElement("Layer03_2Sprite")]
    public string m_layer03_2Sprite = string.Empty;
    [XmlElement("Layer03_2DisplayRate")]
    public float m_layer03_2DisplayRate = 1.0f;


    [XmlElement("Layer03_3Sprite")]
    public string m_layer03_3Sprite = string.Empty;
    [XmlElement("Layer03_3DisplayRate")]
    public float m_layer03_3DisplayRate = 1.0f;
    
}
