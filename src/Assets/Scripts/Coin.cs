/*
 * Handles a collectible coin. OnTrigger credits m_value to the save at once, plays sound and a
 * particle, and tweens the coin to the receive position over 0.5 s. After 0.5 s it shows the loot
 * display and destroys itself, detaching from any stage layer set by AttachToStageLayer.
 * SetLootDisplayUI must be called before a trigger, because the cash update and DisplayCash both
 * use that reference.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	[HideInInspector] public GameObject	m_coinSprite;
	[HideInInspector] public GameObject	m_coinShadow;

	[HideInInspector] public int	m_value;

	Vector3	m_receiveAniTargetPos = Vector3.zero;

	// inner reference
	StageLayer	m_attachedLayer;

	// inner reference
	UIArenaLootDisplay m_uiArenaLootDisplayRef;

	/// <summary>
	/// Stays true after the first trigger, so repeated hits on one coin credit cash only once.
	/// </summary>
	bool m_triggered = false;

	public void OnTrigger () {
		if (!m_triggered) {
			m_triggered = true;
			CancelInvoke ("Suicide");

			SoundSpecific soundSpecific = Hermes.GetSoundSpecific();
			Ekho.PlaySound (soundSpecific.m_pickUpCoinSE);

			m_coinSprite.collider.enabled = false;
			m_coinShadow.SetActive (false);

			ParticleKeeper.ShowParticle ("CoinFlash", m_coinSprite.transform.position);

			iTween.MoveTo (gameObject, iTween.Hash (
				"position", m_receiveAniTargetPos,
				"time", 0.5f,
				"easetype", iTween.EaseType.linear
			));
			Invoke ("DisplayCash", 0.5f);
			AddToPlayerCash();

			Invoke ("Suicide", 0.5f);
		}
	}

	void DisplayCash () {
		m_uiArenaLootDisplayRef.DisplayCashLootForAWhile ();
	}

	void AddToPlayerCash () {
		SaveTrunk saveTrunk = SLWiz.GetSave();
		saveTrunk.AddCash (m_value);
		saveTrunk.AddLiveTimeGainCash(m_value);
		m_uiArenaLootDisplayRef.SetCashValue (saveTrunk.Cash());

		AchievementChecker.CheckAchievement_025To028 ();
	}

	public void Bounce() {
		this.animation.Play("lootBounce");
	}

	void Suicide () {
		if (m_attachedLayer != null) {
			m_attachedLayer.DetachCoin (this);
		}
		GameObject.Destroy (this.gameObject);
	}

	public void ShiftOffset(float offset)
	{
		transform.localPosition = new Vector3(transform.localPosition.x + offset, transform.localPosition.y, transform.localPosition.z);
	}

	public void AttachToStageLayer (StageLayer stageLayer) {
		m_attachedLayer = stageLayer;
		stageLayer.AttachCoin (this);
	}

	public void SetReceiveAnimationPosition (Vector3 targetPos) {
		m_receiveAniTargetPos = targetPos;
	}

	public void SetLootDisplayUI (UIArenaLootDisplay uiArenaLootDisplay) {
		m_uiArenaLootDisplayRef = uiArenaLootDisplay;
	}
}
