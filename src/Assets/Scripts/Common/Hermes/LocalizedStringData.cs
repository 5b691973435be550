using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Localized string data: the string IDs of each Hermes.LocalizedStringCatType.
/// The strings themselves are "ID^string;" in Data/Localized/<Hermes.LOCALIZATION_DIR>/<ResourcePath.LocalizedStringsFileName[cat]>.
/// </summary>
[XmlRoot("LocalizedStringData")]
public class LocalizedStringData
{
    public class StringCat
    {
        [XmlAttribute("type")]
        public Hermes.LocalizedStringCatType m_catType = Hermes.LocalizedStringCatType.General;

        [XmlArray("IDList"), XmlArrayItem("ID", typeof(string))]
        public List<string> m_IDs = new List<string>();
    }

    [XmlArray("CatList"), XmlArrayItem("Cat", typeof(StringCat))]
    public List<StringCat> m_cats = new List<StringCat>();
}
