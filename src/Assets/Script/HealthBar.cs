/// <summary>
/// Drives a health bar by scaling the health sprite's width to a 0..1 ratio and blending its color
/// between m_minColor at 0 and m_maxColor at 1. Show, Hide and SetAggroMarkVis switch sprites
/// between the same two layer numbers instead of deactivating them.
/// </summary>
public class HealthBar : UnityEngine.MonoBehaviour {

	public tk2dSprite m_healthSprite;
	public tk2dSprite m_frameSprite;
	public tk2dSprite m_aggroMark;

	UnityEngine.Color m_maxColor = new UnityEngine.Color(0.6666f, 1.0f, 0.1372f);
	UnityEngine.Color m_minColor = new UnityEngine.Color(0.8627f, 0.0f, 0.0f);

	public void SetFrameColor(UnityEngine.Color color) {
		m_frameSprite.color = color;
	}

	public void SetHp(float scaleRate) {
		m_healthSprite.scale = new UnityEngine.Vector3(scaleRate, 1.0f, 1.0f);
		// This is a linear blend per channel. At scaleRate 0.5 the red channel is 0.6666*0.5 +
		// 0.8627*0.5 ≈ 0.765.
		m_healthSprite.color = (m_maxColor * scaleRate) + (m_minColor * (1.0f - scaleRate));
	}

	// 80比重試算出來的顏色 = 綠色 * (4/5) + 紅色 * (1/5)
	public void SetHp(int currentHP, int maxHP) {
		// The cast comes before the division so the ratio keeps its fraction: 30 of 40 HP gives
		// 0.75, a bar three quarters wide.
		float scaleRate = (float)currentHP / maxHP;
		m_healthSprite.scale = new UnityEngine.Vector3(scaleRate, 1.0f, 1.0f);
		m_healthSprite.color = (m_maxColor * scaleRate) + (m_minColor * (1.0f - scaleRate));
	}

	public void Show() {
		// Visibility changes only through the layer, so the objects stay active while hidden.
		m_healthSprite.gameObject.layer = 11;
		m_frameSprite.gameObject.layer = 11;
	}

	public void Hide() {
		m_healthSprite.gameObject.layer = 31;
		m_frameSprite.gameObject.layer = 31;
	}

	public void SetAggroMarkVis(bool visible) {
		if (visible) {
			m_aggroMark.gameObject.layer = 11;
		} else {
			m_aggroMark.gameObject.layer = 31;
		}
	}
}
