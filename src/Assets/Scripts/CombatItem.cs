/*
 * Tracks one usable combat item. Run is given the current item count and updates the linked
 * button's count, colour and cooldown fill. Cast spends the item through the unit set by Setup and
 * then restarts the 12 s cooldown. Run does nothing until SetUICombatItemButton links a button,
 * and m_itemCount starts at -1, so Cast fails until Run has seen a positive count.
 */
using UnityEngine;

public class CombatItem {

	string m_ID;

	float m_coolDownTime = 10f;			// in sec
	float m_currentCoolDownTime;		// in sec

	Unit m_ownerUnitRef;
	
	int m_level;
	UICombatItemButton m_uiCombatItemButtonRef;

	bool m_isCoolingDown;

	float m_cutoutShaderMagicLower = 0.28f;
	float m_cutoutShaderMagicUpper = 0.785f;
	int m_itemCount = -1;



	public CombatItem (string ID) {
		m_ID = ID;
		m_coolDownTime = 12f;
		m_currentCoolDownTime = m_coolDownTime;

		m_level = SLWiz.GetSave().m_combatItemLevel;
	}

	public void Run (float deltaTime, int itemCount) {
		if (m_uiCombatItemButtonRef != null) {
			if (m_itemCount != itemCount) {
				m_itemCount = itemCount;
				m_uiCombatItemButtonRef.SetItemCount(m_itemCount);
				if (m_itemCount <= 0) {
					m_uiCombatItemButtonRef.SetButtonColor (Color.gray);
				} else {
					m_uiCombatItemButtonRef.SetButtonColor (Color.white);
				}
			}
		
			if (m_currentCoolDownTime < m_coolDownTime) {
				m_currentCoolDownTime += deltaTime;
				if (m_currentCoolDownTime > m_coolDownTime) {
					m_currentCoolDownTime = m_coolDownTime;
				}
			if (m_uiCombatItemButtonRef != null) {
				// Maps cooldown progress linearly onto 0.28 to 0.785; at 6 of 12 s the value is
				// 0.28 + 0.5 × 0.505 = 0.5325.
				m_uiCombatItemButtonRef.SetCD (
					m_cutoutShaderMagicLower + (m_currentCoolDownTime / m_coolDownTime) * (m_cutoutShaderMagicUpper - m_cutoutShaderMagicLower)
				);
			}
			} else if (m_isCoolingDown) {
				m_isCoolingDown = false;
			}
		}
   	}

	public void StartCoolDown () {
		m_isCoolingDown = true;
		m_currentCoolDownTime = 0f;
	}

	public void SetUICombatItemButton (UICombatItemButton uiCombatItemButton) {
		uiCombatItemButton.SetCombatItem (this);
		m_uiCombatItemButtonRef = uiCombatItemButton;
	}

	public void Setup (Unit unit) {
		m_ownerUnitRef = unit;
	}

	public string ID () {
		return m_ID;
	}

	public bool Cast () {
		if (!m_isCoolingDown && (m_itemCount > 0)) {
			if (m_ownerUnitRef.UseCombatItem (m_ID, m_level)) {
				StartCoolDown();
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	public bool IsCoolingDown () {
		return m_isCoolingDown;
	}
}
