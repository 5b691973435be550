/*
 * Tracks one skill's cost, cooldown and UI button. Run is called every frame with the owner's mana
 * and stamina: it grays the button when either is short, advances the cooldown and updates the
 * button's cutout value. Cast asks the owner unit to cast and starts the cooldown only on success,
 * so Setup must come first.
 */
using UnityEngine;

public class Skill {

	public Skill(string ID, int level, SkillDefine.SkillUse skillUse, SkillLevelData skillLevelData) {

		m_ID = ID;
		m_level = level;
		m_coolDownTime = skillLevelData.m_coolDownTime;
		// Starting at the full cooldown makes the skill usable right after creation.
		m_currentCoolDownTime = m_coolDownTime;
		m_mpRequire = skillLevelData.m_mpRequire;
		m_spRequire = skillLevelData.m_spRequire;
		m_holdingTime = skillLevelData.m_holdingTime;
		m_skillUse = skillUse;
	}

	public void Run(float deltaTime, int unitMana, int unitStam) {
		// 決定按鈕能不能按
		if (m_uiSkillButtonRef != null) {
			if (unitMana < m_mpRequire || unitStam < m_spRequire) {
				m_uiSkillButtonRef.SetButtonColor(Color.gray);
			} else {
				m_uiSkillButtonRef.SetButtonColor(Color.white);
			}
		}

		// 計算 cool down
		if (m_currentCoolDownTime < m_coolDownTime) {
			// Cooldown counts up from 0 and is clamped at m_coolDownTime, which ends this branch
			// on later calls.
			m_currentCoolDownTime += deltaTime;
			if (m_currentCoolDownTime > m_coolDownTime) {
				m_currentCoolDownTime = m_coolDownTime;
			}

			if (m_uiSkillButtonRef != null) {
				// Maps progress onto the 0.28 to 0.785 range. For example, 1.5s into a 3s cooldown
				// gives 0.28 + 0.5 * 0.505 = 0.5325.
				m_uiSkillButtonRef.SetCD(m_cutoutShaderMagicLower + m_currentCoolDownTime / m_coolDownTime * (m_cutoutShaderMagicUpper - m_cutoutShaderMagicLower));
			}
		} else {

			// The flag clears on the Run after the time reaches full, so Cast stays blocked for
			// one more call.
			if (m_isCoolingDown) {
				m_isCoolingDown = false;
			}
		}
	}

	public void StartCoolDown() {
		m_isCoolingDown = true;
		m_currentCoolDownTime = 0.0f;
	}

	public void SetUISkillButton(UISkillButton uiSkillButton) {
		// 步忘回接了
		uiSkillButton.SetSkill(this);

		// reference
		m_uiSkillButtonRef = uiSkillButton;
	}

	public void Setup(Unit unit) {
		m_ownerUnitRef = unit;
	}

	public string ID() {
		return m_ID;
	}

	public int ManaRequire() {
		return m_mpRequire;
	}

	public int StamRequire() {
		return m_spRequire;
	}

	public float HoldingTime() {
		return m_holdingTime;
	}

	public bool Cast() {
		if (m_isCoolingDown == false) {
			// The unit decides success from the ID, level and both costs. A failed cast leaves the
			// cooldown untouched.
			if (m_ownerUnitRef.CastSkill(m_ID, m_level, m_mpRequire, m_spRequire)) { // 施放成功
				StartCoolDown();
				return true;
			} else { // 施放不成功
				return false;
			}
		} else {
			return false;
		}
	}

	public SkillDefine.SkillUse SkillUse() {
		return m_skillUse;
	}

	public bool IsCoolingDown() {
		return m_isCoolingDown;
	}
	
	public float CoolDownTime() {
		return m_coolDownTime;
	}

	private string m_ID;

	/// <summary>
	/// These initial values are overwritten by the constructor from SkillLevelData.
	/// </summary>
	private float m_coolDownTime = 3.0f;
	private float m_currentCoolDownTime;
	private float m_holdingTime;

	private Unit m_ownerUnitRef;
	private UISkillButton m_uiSkillButtonRef;

	private bool m_isCoolingDown;

	private int m_mpRequire = 10;
	private int m_spRequire = 20;

	private SkillDefine.SkillUse m_skillUse;

	private int m_level;

	/// <summary>
	/// Bounds of the value passed to SetCD: zero progress maps to the lower bound, a full cooldown
	/// to the upper.
	/// </summary>
	private float m_cutoutShaderMagicLower = 0.28f;
	private float m_cutoutShaderMagicUpper = 0.785f;
}
