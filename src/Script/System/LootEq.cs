/*
 * Equipment dropped in the arena that can be picked up once. Callers first set its data, flight
 * target, display UI and stage layer. OnTrigger then disables its collider and shadow, flies it to
 * the target over 0.5s, and adds it to save storage at once. Half a second later it shows the loot
 * UI and destroys itself, after detaching from its layer. A Unique-quality addition supplies the
 * sprite and name; otherwise the base equipment's ID does.
 */
using UnityEngine;

public class LootEq : MonoBehaviour {

	public tk2dSprite m_eqSprite;
	public GameObject m_shadowSprite;

	private EquipmentData m_eqData;
	private AdditionData m_additionData;
	private StageLayer m_attachedLayer;
	private UIArenaLootDisplay m_uiArenaLootDisplayRef;

	// 撿取之後動畫飛的目標世界座標
	private Vector3 m_receiveAniTargetPos = Vector3.zero;

	// 防止一直被觸發
	private bool m_triggered;

	public void OnTrigger() {
		if (!m_triggered) {
			m_triggered = true;
			// Drops any Suicide already scheduled on this object, so the pickup sequence below
			// decides when destruction happens.
			CancelInvoke("Suicide");

			SoundSpecific soundSpec = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpec.m_pickUpEquipmentSE);
			
			m_eqSprite.collider.enabled = false;
			m_shadowSprite.SetActive(false);
			ParticleKeeper.ShowParticle("CoinFlash", m_eqSprite.transform.position);

			// Both Invoke delays below match the 0.5s tween time, so the display and the
			// destruction happen as the flight ends.
			iTween.MoveTo(gameObject, iTween.Hash("position", m_receiveAniTargetPos, "time", 0.5f, "easetype", iTween.EaseType.linear));
			Invoke("DisplayLoot", 0.5f);
			// Storage is updated immediately, before the animation finishes.
			AddLootPlayer();
			Invoke("Suicide", 0.5f);
		}
	}

	private void DisplayLoot() {
		if (m_additionData == null) {
			// With no addition, the base equipment's name is shown with the first quality color.
			m_uiArenaLootDisplayRef.SetEqInfo(m_eqData.m_ID, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Equipment, GameDef.UsingLanguage, m_eqData.m_ID + "_Name"), Equipment.COLOR_OF_EQ_QUALITY[0]);
		} else {

			// A Unique addition shows its own ID and name. Any other quality shows the base
			// equipment's ID and name, colored by the addition's quality index.
			if (m_additionData.m_quality == Equipment.EquipmentQuality.Unique) {
				m_uiArenaLootDisplayRef.SetEqInfo(m_additionData.m_ID, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Equipment, GameDef.UsingLanguage, m_additionData.m_ID + "_Name"), Equipment.COLOR_OF_EQ_QUALITY[(int)m_additionData.m_quality]);
			} else {
				m_uiArenaLootDisplayRef.SetEqInfo(m_eqData.m_ID, Hermes.GetLocalizedString(Hermes.LocalizedStringCatType.Equipment, GameDef.UsingLanguage, m_eqData.m_ID + "_Name"), Equipment.COLOR_OF_EQ_QUALITY[(int)m_additionData.m_quality]);
			}
		}

		m_uiArenaLootDisplayRef.DisplayEqLootForAWhile();
	}
	 
	private void AddLootPlayer() {

		SaveTrunk playerSave = SLWiz.GetSave();
		
		string eqID = string.Empty;
		string additionID = string.Empty;
		
		if (m_eqData != null) {
			eqID = m_eqData.m_ID;
		}
		if (m_additionData != null) {
			additionID = m_additionData.m_ID;
		}

		// An ID stays an empty string when its data is null, so storage receives an empty ID for a
		// missing part.
		playerSave.AddEquipmentToStorage(eqID, additionID);
	}

	public void Bounce() {
		animation.Play("lootBounce");
	}

	private void Suicide() {
		// Detaching before destroying keeps the layer from holding a reference to a destroyed
		// object.
		if (m_attachedLayer != null) {
			m_attachedLayer.DetachLootEq(this);
		}

		GameObject.Destroy(gameObject);
	}

	/// <summary>
	/// Moves only along local x. For example, localPosition (2, 0, 0) with offset -0.5 becomes
	/// (1.5, 0, 0).
	/// </summary>
	public void ShiftOffset(float offset) {
		transform.localPosition = new Vector3(transform.localPosition.x + offset, transform.localPosition.y, transform.localPosition.z);
	}
	
	public void AttachToStageLayer(StageLayer stageLayer) {
		// The layer is stored so Suicide can detach from it later.
		m_attachedLayer = stageLayer;
		stageLayer.AttachLootEq(this);
	}

	public void SetReceiveAnimationPosition(Vector3 targetPos) {
		m_receiveAniTargetPos = targetPos;
	}

	public void SetLootDisplayUI(UIArenaLootDisplay uiArenaLootDisplay) {
		m_uiArenaLootDisplayRef = uiArenaLootDisplay;
	}

	// 設定這顆秘寶是啥
	public void SetData(EquipmentData eqData, AdditionData additionData) {
		m_eqData = eqData;
		m_additionData = additionData;

		if (m_additionData == null) {
			m_eqSprite.SetSprite(eqData.m_ID);
		} else {
			if (m_additionData.m_quality == Equipment.EquipmentQuality.Unique) {
				m_eqSprite.SetSprite(m_additionData.m_ID);
			} else {
				m_eqSprite.SetSprite(eqData.m_ID);
			}
		}
	}
}
