/*
 * Experience pickup with the same one-shot flow as equipment loot. OnTrigger runs once, hides the
 * collider and shadow, and flies the object to the target over 0.5s. It adds m_exp to the arena's
 * gained experience immediately, and 0.5s later shows the amount in the loot UI and destroys
 * itself after detaching from its stage layer.
 */
using UnityEngine;

public class LootExp : MonoBehaviour {

	public Collider m_triggerCollider;
	public GameObject m_shadowSprite;

	private int m_exp;
	private StageLayer m_attachedLayer;
	private UIArenaLootDisplay m_uiArenaLootDisplayRef;
	private Arena m_arenaRef;

	// 撿取之後動畫飛的目標世界座標
	private Vector3 m_receiveAniTargetPos = Vector3.zero;

	// 防止一直被觸發
	private bool m_triggered;

	public void OnTrigger() {
		if (!m_triggered) {
			m_triggered = true;
			// Drops any Suicide already scheduled, so only the 0.5s one queued below ends the
			// object.
			CancelInvoke("Suicide");

			SoundSpecific soundSpec = Hermes.GetSoundSpecific();
			Ekho.PlaySound(soundSpec.m_pickUpExpSE);
			m_triggerCollider.enabled = false;
			m_shadowSprite.SetActive(false);
			ParticleKeeper.ShowParticle("CoinFlash", m_triggerCollider.transform.position);

			iTween.MoveTo(gameObject, iTween.Hash("position", m_receiveAniTargetPos, "time", 0.5f, "easetype", iTween.EaseType.linear));
			// The 0.5s delay matches the flight time, so the amount appears when the pickup
			// arrives.
			Invoke("DisplayLoot", 0.5f);
			AddLootPlayer();
			Invoke("Suicide", 0.5f);
		}
	}

	private void DisplayLoot() {
		// DisplayLoot uses the UI reference directly, so SetLootDisplayUI must be called before
		// pickup.
		m_uiArenaLootDisplayRef.SetExp(m_exp);
		m_uiArenaLootDisplayRef.DisplayExpLootForAWhile();
	}
	
	private void AddLootPlayer() {
		// If no arena was set, the experience is simply not credited.
		if (m_arenaRef != null) {
			m_arenaRef.AccumGainedExp(m_exp);
		}
	}

	public void Bounce() {
		animation.Play("lootBounce");
	}

	private void Suicide() {
		if (m_attachedLayer != null) {
			m_attachedLayer.DetachLootExp(this);
		}

		GameObject.Destroy(gameObject);
	}

	public void ShiftOffset(float offset) {
		// Moves only along local x. For example, an offset of 1 moves (0, 2, 0) to (1, 2, 0).
		transform.localPosition = new Vector3(transform.localPosition.x + offset, transform.localPosition.y, transform.localPosition.z);
	}

	public void AttachToStageLayer(StageLayer stageLayer) {
		m_attachedLayer = stageLayer;
		// The layer is stored so Suicide can detach from it later.
		stageLayer.AttachLootExp(this);
	}

	public void SetReceiveAnimationPosition(Vector3 targetPos) {
		m_receiveAniTargetPos = targetPos;
	}

	public void SetLootDisplayUI(UIArenaLootDisplay uiArenaLootDisplay) {
		m_uiArenaLootDisplayRef = uiArenaLootDisplay;
	}

	public void SetArenaRef(Arena arena) {
		m_arenaRef = arena;
	}

	public void SetExp(int exp) {
		m_exp = exp;
	}
}
