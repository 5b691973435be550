using UnityEngine;
using System.Reflection;

// Builds the property lines (the numbers a level gives) that the skill and food dialogs show.
public static class PropertyStrHelper
{
    // What the skill costs and does at the level: its level data, then its own per-level numbers in
    // SkillSpecific (the arrays named s<skillID>_<property>, read at level - 1 as the skill's actions read them).
    public static string GetSkillProperty(GameDef.Language lang, string skillID, int level)
    {
        string propertyStr = string.Empty;

        SkillLevelData skillLevelData = Hermes.GetSkillLevelData(skillID, level);
        if (skillLevelData != null)
        {
            propertyStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, lang, "mp") + ": " + skillLevelData.m_mpRequire.ToString() + "\n";
            propertyStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, lang, "sp") + ": " + skillLevelData.m_spRequire.ToString() + "\n";
            propertyStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, lang, "cool_down") + ": " + skillLevelData.m_coolDownTime.ToString() + "\n";
        }

        SkillSpecific skillSpecific = Hermes.GetSkillSpecific();
        string prefix = "s" + skillID + "_";
        foreach (FieldInfo field in typeof(SkillSpecific).GetFields())
        {
            if (field.Name.StartsWith(prefix) && field.FieldType.IsArray)
            {
                System.Array values = (System.Array)field.GetValue(skillSpecific);
                string property = field.Name.Substring(prefix.Length);
                propertyStr += Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Skill, lang, property) + ": " + values.GetValue(level - 1).ToString() + "\n";
            }
        }

        return propertyStr.TrimEnd('\n');
    }

    public static string GetFoodPropertyStr(GameDef.Language lang, int restoreLevel, int carryLevel)
    {
        return GetFoodPropertyRestoreStr(lang, restoreLevel) + "\n" + GetFoodPropertyCarryStr(lang, carryLevel);
    }

    // The share of lost health and mana one food gives back.
    public static string GetFoodPropertyRestoreStr(GameDef.Language lang, int restoreLevel)
    {
        return Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, lang, "Food_Restore") + ": "
            + Mathf.RoundToInt(GameDef.CombatItemRestoreTotalPercent[restoreLevel - 1] * 100.0f).ToString() + "%";
    }

    // How many foods the team may carry.
    public static string GetFoodPropertyCarryStr(GameDef.Language lang, int carryLevel)
    {
        return Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, lang, "Food_Carry") + ": "
            + GameDef.CombatItemCarryCount[carryLevel - 1].ToString();
    }
}
