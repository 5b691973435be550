/*
 * Shows a buddy's five aspect ratings. Initialize sets the five labels to localized names. Set
 * looks up the unit id's rating list and sets each rating bar to its value divided by MAX_RATING,
 * so ratings map onto 0 to 1. Show and Hide toggle the object's active state.
 */
using UnityEngine;

using System.Collections.Generic;


public class UIBuddyAspect : MonoBehaviour 
{
	//--------------------------
	// Member definitions
	//--------------------------
	
	// 近接攻击 佣兵正面攻击力
	// 远程攻击 佣兵前排 和 第二排之间的攻击力
	// 远攻物理 佣兵前排 和 第二排之间的攻击力
	// 远攻魔法 佣兵前排 和 第三排之间的攻击力
	// 连续攻击 所有佣兵
	// 单体攻击 没有分担属性的佣兵（对第1,2,3排）
	// 魔力回复 第3排佣兵
	// 圣光回复 第4排佣兵
	private float MAX_RATING = 7f;

	
	/// <summary>
	/// Keyed by unit id string, and each list holds five values in the same order as m_rattingBars.
	/// An id missing from the table makes Set throw KeyNotFoundException.
	/// </summary>
	private Dictionary<string ,List<float>> RATING_DEFINE = new Dictionary<string, List<float>>()
		
	{
		// Attack, Defence, Taunt, Support Restore
		
		// si feng
		{"001", new List<float>(){7f, 2f, 0f, 0f, 0f} }, 
		
		// rainy
		{"002", new List<float>(){2f, 4f, 3f, 0f, 0f} },
		
		// mima
		{"003", new List<float>(){7f, 2f, 0f, 0f, 0f} },
		
		// migi
		{"004", new List<float>(){1f, 2f, 0f, 3f, 4f} },
		
		// ismene
		{"005", new List<float>(){6f, 3f, 0f, 0f, 0f} },
		
		// Melissa
		{"006", new List<float>(){1f, 3f, 5f, 1f, 0f} },
		
		// Kardia
		{"007", new List<float>(){2f, 3f, 3f, 2f, 0f} },
		
		// Keryi
		{"008", new List<float>(){1f, 1f, 0f, 3f, 5f} },
		
		// Loki
		{"009", new List<float>(){5f, 2f, 0f, 3f, 0f} },
		
		// shadow
		{"010", new List<float>(){2f, 3f, 0f, 5f, 0f} },
		
		// catalina
		{"011", new List<float>(){1f, 1f, 0f, 3f, 5f} },
		
		// shadow of Melissa
		{"012", new List<float>(){4f, 3f, 2f, 1f, 0f} },
		
		
	};
	
	
	//--------------------------
	// UI component
	//--------------------------
	public UIBuddyRatingBar[]		m_rattingBars;	
	public UILabel					m_attackLabel;
	public UILabel					m_defenceLabel;
	public UILabel					m_tauntLabel;
	public UILabel					m_supportLabel;
	public UILabel					m_RestoreLabel;
	
	//--------------------------
	// Public methods
	//--------------------------
	public void Initialize()
	{
		m_attackLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "aspect_attack");
		m_defenceLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "aspect_defence");
		m_tauntLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "aspect_taunt");
		m_supportLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "aspect_support");
		m_RestoreLabel.text = Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.General, GameDef.UsingLanguage, "aspect_restore");
	}
	
	public void Set(string unitID)
	{
		// Iterates by bar count, so m_rattingBars must not have more entries than a rating list,
		// which has five for every id here.
		for (int i = 0; i < m_rattingBars.Length; i++)
		{
			// For example, a value of 2 becomes 2 / 7 ≈ 0.29 of a full bar.
			m_rattingBars[i].Set(RATING_DEFINE[unitID][i] / MAX_RATING);
		}
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
